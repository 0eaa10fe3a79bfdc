using Agilent.Analytical.Aqm.FlowCalculations;

namespace AqmFlowCalculations
{
    public class AqmPneumaticSegment
    {
        public uint name;
        public double l_over_r4;
        public ZONE_INDEX zone_id;
        public PNEUMATIC_GROUP group;
        public PNEUMATIC_SUBGROUP subgroup;
        public double volume;
        public double cross_section;
        public int ref_index;
        public AqmPneumaticDimensions dimensions;
        public string szName;
        /// <summary>
        /// Zone and zone_id are separate fields with nothing here keeping them in step, so set both
        /// together.
        /// </summary>
        public AqmZoneId Zone;
    }
}

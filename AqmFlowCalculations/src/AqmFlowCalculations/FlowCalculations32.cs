/*
 * Bridges native pneumatic segment arrays and a managed list of AqmPneumaticSegment objects.
 * SetSegs loads the list from a native buffer, and SetNames and SetDimensions then fill in names
 * and dimensions by list position. UpdateSegments recomputes each segment's cross-section,
 * length-over-radius-to-the-fourth and volume from its dimensions. GetSegs writes the list back to
 * a native buffer. A separate thermal helper builds default thermal parameters natively and
 * converts them to the managed type.
 */
using System.Collections.Generic;
using Agilent.Analytical.Aqm.FlowCalculations;

namespace AqmFlowCalculations
{
    public partial class AqmFlowCalculationsHelper : IFlowCalculationsHelper
    {
        /// <summary>
        /// Null until SetSegs runs, because neither constructor shown here assigns it.
        /// </summary>
        public List<AqmPneumaticSegment> m_segs;
        private unsafe void SetSegs(PNEUMATIC_SEGMENT* segments, int numsegs)
        {
            m_segs = new List<AqmPneumaticSegment>(numsegs);
            for (int i = 0; i < numsegs; ++i)
            {
                // A segment whose group is PNEUMATIC_GROUP_UNKNOWN ends the list, so the list may
                // hold fewer than numsegs entries.
                if (segments[i].group == PNEUMATIC_GROUP.PNEUMATIC_GROUP_UNKNOWN)
                    break;
                m_segs.Add(new AqmPneumaticSegment(segments[i]));
            }
        }
        private void SetNames(string[] Names)
        {
            for(int i = 0; i < m_segs.Count; ++i)
            {
                // name is used as an index into Names; an index past the end leaves szName as it
                // was.
                if (m_segs[i].name < Names.Length)
                {
                    m_segs[i].szName = Names[m_segs[i].name];
                }
            }
        }
        private unsafe void GetSegs(PNEUMATIC_SEGMENT* segments, int numsegs)
        {
            // The buffer must hold at least m_segs.Count entries, because nothing here checks that
            // against numsegs.
            for (int i = 0; i < m_segs.Count; ++i)
            {
                segments[i].group = m_segs[i].group;
                segments[i].l_over_r4 = m_segs[i].l_over_r4;
                segments[i].zone_id = m_segs[i].zone_id;
                segments[i].subgroup = m_segs[i].subgroup;
                segments[i].cross_section = m_segs[i].cross_section;
                segments[i].length_cm = m_segs[i].dimensions.Length_cm;
                segments[i].volume = m_segs[i].volume;
            }
            // Every slot after the real segments is marked UNKNOWN, the same end marker SetSegs
            // stops at.
            for (int i = m_segs.Count; i < numsegs; ++i)
            {
                segments[i].group = PNEUMATIC_GROUP.PNEUMATIC_GROUP_UNKNOWN;
            }
        }
        private unsafe void SetDimensions(PNEUMATIC_SEGMENT_REF* refs)
        {
            for(int i = 0; i < m_segs.Count; ++i)
            {
                // refs is read in parallel with the list, so refs[i] must describe the i-th loaded
                // segment.
                this.SetDimension(m_segs[i], refs[i].dimensions);
            }
        }

        /// <summary>
        /// Does not call Init, so m_segs stays null.
        /// </summary>
        public AqmFlowCalculationsHelper() : base()
        {

        }
        public AqmFlowCalculationsHelper(AqmBusType bus, AqmDetType d1, AqmDetType d2) : base()
        {
            // Fixed default dimensions, with zeros in the last three arguments.
            this.Init(bus, d1, d2, 79.3, 0.053, 0, 3000, 0.032, 0.00005, 0, 0, 0);
        }
        public AqmFlowCalculationsHelper(AqmBusType bus, AqmDetType d1, AqmDetType d2, double trap_length, double trap_diameter,
            double trap_film_thickness, double col1_length, double col1_diameter, double col1_film_thickness,
            double col2_length, double col2_diameter, double col2_film_thickness)
            : base()
        {
            this.Init(bus, d1, d2, trap_length, trap_diameter, trap_film_thickness,
                col1_length, col1_diameter, col1_film_thickness,
                col2_length, col2_diameter, col2_film_thickness);
        }
        public void UpdateSegments()
        {
            for (int i = 0; i < m_segs.Count; ++i)
            {
                double radius, length, film_thickness;
                length = m_segs[i].dimensions.Length_cm;
                radius = m_segs[i].dimensions.Diameter_cm;
                film_thickness = m_segs[i].dimensions.FilmThickness_cm;
                if (length >= 0 && radius >= 0 && film_thickness >= 0)
                {
                    // Converts diameter to the radius of the open bore inside the film. For
                    // diameter 0.032 and film 0.00005 this gives 0.01595.
                    radius = (radius / 2) - film_thickness;
                    // A film as thick as the radius leaves no open bore, so all three derived
                    // values drop to zero.
                    if (radius <= 0)
                    {
                        m_segs[i].l_over_r4 = 0;
                        m_segs[i].cross_section = 0;
                        m_segs[i].volume = 0;
                        continue;
                    }
                    // Continuing with r = 0.01595: r² is about 2.544e-4, so cross_section is about
                    // 7.99e-4.
                    radius = radius * radius;
                    m_segs[i].cross_section = 3.14159 * radius;
                    radius = radius * radius;
                    // r⁴ is about 6.47e-8, so a length of 3000 gives l_over_r4 of about 4.64e10.
                    m_segs[i].l_over_r4 = length / radius;
                    m_segs[i].volume =  m_segs[i].cross_section * m_segs[i].dimensions.Length_cm;
                    continue;
                }
                // Any negative length, diameter or film thickness zeroes all three derived values.
                m_segs[i].l_over_r4 = 0;
                m_segs[i].cross_section = 0;
                m_segs[i].volume = 0;
            }
        }
    }
    public class AqmThermalCalculationsHelper : IThermalCalculationsHelper
    {
        public AqmThermalCalculationsHelper() : base()
        {
        }
        public unsafe AqmThermalParameters GetThermalParameters()
        {
            ThermalAlgorithm.AqmThermalParameters parameters = default(ThermalAlgorithm.AqmThermalParameters);
            // The native side fills the stack struct with its defaults before it is converted to
            // the managed form.
            Module.ConstructThermalParameters(&parameters);
            return Module.ThermalParameters_To_AqmThermalParameters(&parameters);
        }
    }
    public partial class AqmPneumaticSegment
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
        public AqmZoneId Zone;

        internal AqmPneumaticSegment(PNEUMATIC_SEGMENT segment)
        {
            name = segment.name;
            l_over_r4 = segment.l_over_r4;
            zone_id = segment.zone_id;
            // Zone holds the same zone value as zone_id, cast to the managed enum.
            Zone = (AqmZoneId)segment.zone_id;
            group = segment.group;
            subgroup = segment.subgroup;
            volume = segment.volume;
            cross_section = segment.cross_section;
            // Only the length is taken from the native segment. Diameter and film thickness stay
            // unset until SetDimensions supplies them.
            dimensions.Length_cm = segment.length_cm;
        }
    }
}

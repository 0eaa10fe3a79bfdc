/*
 * Builds a pneumatic segment table for a trap and two columns, then solves it for one calculation.
 * Init writes each trap or column that has a nonzero length and diameter into the shared native
 * table Module.Pneumatic_Segments_Ref.segments. It then passes the table, names and dimensions on
 * through SetSegs, SetNames and SetDimensions, and calls UpdateSegments. Calculate reads the table
 * back through GetSegs and turns the zone ramps into kelvin temperatures. It sums the flow
 * resistance of groups 1 to 5 and hands R1 to R5 and the setpoints to the chosen Module solver.
 * From the solver's output it then derives the column inlet pressure and column 1's average
 * velocity.
 */
using Agilent.Analytical.Aqm.FlowCalculations;

namespace AqmFlowCalculations
{
    public partial class AqmFlowCalculationsHelper
    {
        /// <summary>
        /// Index 0 is the trap, 1 column 1 and 2 column 2; every per-segment array in Init follows
        /// this order, and its length sizes the dimension buffer.
        /// </summary>
        private static readonly string[] SegmentNames = { "Trap", "Column 1", "Column 2" };

        /// <summary>
        /// The column bus: the trap between the source and the junction (R1), then column 1 to
        /// outlet 1 (R3) and column 2 to outlet 2 (R4), both in the column oven. Dimensions are in
        /// cm; a trap or column with a zero length or diameter is left out.
        /// </summary>
        private unsafe void Init(AqmBusType bus, AqmDetType d1, AqmDetType d2, double trap_length, double trap_diameter,
            double trap_film_thickness, double col1_length, double col1_diameter, double col1_film_thickness,
            double col2_length, double col2_diameter, double col2_film_thickness)
        {
            // Rows follow SegmentNames; the columns are length, diameter and film thickness in cm.
            double[,] dimensions =
            {
                { trap_length, trap_diameter, trap_film_thickness },
                { col1_length, col1_diameter, col1_film_thickness },
                { col2_length, col2_diameter, col2_film_thickness },
            };
            // Column 2 also takes the Column1 zone, so both columns are heated at the oven's
            // temperature (zone 9).
            ZONE_INDEX[] zones = { ZONE_INDEX.Trap, ZONE_INDEX.Column1, ZONE_INDEX.Column1 };
            PNEUMATIC_GROUP[] groups = { PNEUMATIC_GROUP.PNEUMATIC_GROUP_SOURCE, PNEUMATIC_GROUP.PNEUMATIC_GROUP_OUTLET1, PNEUMATIC_GROUP.PNEUMATIC_GROUP_OUTLET2 };
            PNEUMATIC_SUBGROUP[] subgroups = { PNEUMATIC_SUBGROUP.Trap, PNEUMATIC_SUBGROUP.Column1, PNEUMATIC_SUBGROUP.Column2 };
            // Filled from index 0 in the order segments are configured, so a skipped trap moves
            // column 1's record to index 0.
            PNEUMATIC_SEGMENT_REF* refs = stackalloc PNEUMATIC_SEGMENT_REF[SegmentNames.Length];
            // Pins the fixed byte buffer so it can be addressed as PNEUMATIC_SEGMENT_ARRAY.Count
            // segments of 56 bytes each.
            fixed (byte* table = Module.Pneumatic_Segments_Ref.segments)
            {
                PNEUMATIC_SEGMENT* segments = (PNEUMATIC_SEGMENT*)table;
                // The first segment with an unknown group ends a table, so this makes the table
                // read as empty before any segment is written.
                segments[0].group = PNEUMATIC_GROUP.PNEUMATIC_GROUP_UNKNOWN;
                int count = 0;
                for (int name = 0; name < SegmentNames.Length; name++)
                {
                    // Example: with trap_length 0 the trap is skipped and column 1 is configured
                    // into slot 0.
                    if (dimensions[name, 0] == 0 || dimensions[name, 1] == 0)
                        continue;
                    // count is the slot to fill next; it advances only when
                    // Module.Configure_Pneumatic_Segment returns true, so a refused segment leaves
                    // no gap.
                    if (Module.Configure_Pneumatic_Segment(segments, PNEUMATIC_SEGMENT_ARRAY.Count, count, (sbyte*)name,
                        dimensions[name, 0], dimensions[name, 1], dimensions[name, 2], zones[name], groups[name]))
                    {
                        // The subgroup is what later lookups use to find column 1, both here in
                        // Calculate and in FlowCalculator9K.
                        segments[count].subgroup = subgroups[name];
                        refs[count].dimensions.Length_cm = dimensions[name, 0];
                        refs[count].dimensions.Diameter_cm = dimensions[name, 1];
                        refs[count].dimensions.FilmThickness_cm = dimensions[name, 2];
                        count++;
                    }
                }
                SetSegs(segments, PNEUMATIC_SEGMENT_ARRAY.Count);
                SetNames(SegmentNames);
                SetDimensions(refs);
                UpdateSegments();
            }
        }

        private void SetDimension(AqmPneumaticSegment segment, AqmPneumaticDimensions dimensions)
        {
            segment.dimensions = dimensions;
        }

        public unsafe bool Calculate(AqmPneumaticCalculationType calculation, AqmGasType gas, AqmThermalParameters thermal,
            double[] setpoints, out double[] results, out double columnVelocity)
        {
            // The order must match zone ids 2 to 18: ramp i lands in kelvin[i + 2], so InletPRT is
            // zone 2, Trap is zone 4 and Oven is zone 9. Zones 0 and 1 stay at 0 K.
            AqmRamp[] ramps =
            {
                thermal.InletPRT, thermal.Inlet, thermal.Trap, thermal.Little_Bus, thermal.Main_Bus,
                thermal.Column_Connector1, thermal.Column_Connector2, thermal.Oven, thermal.D1_Tail,
                thermal.D1_Heater, thermal.FPD_Emission_Block, thermal.D2_Tail, thermal.MSD_Bus,
                thermal.D2_Heater, thermal.MSD_Transfer, thermal.D2_Bus, thermal.GSV_LSV_Aux,
            };
            TEMPERATURES temperatures = default(TEMPERATURES);
            for (int i = 0; i < ramps.Length; i++)
                temperatures.kelvin[i + 2] = ramps[i].InitialValue;

            FLOW_CALCULATION input = default(FLOW_CALCULATION), output = default(FLOW_CALCULATION);
            // Both input and output start from the setpoints. Slots beyond setpoints.Length get 0,
            // setpoints past the last slot are ignored, and a null array throws.
            for (int i = 0; i < FLOW_CALCULATION.Count; i++)
                input.slots[i] = output.slots[i] = i < setpoints.Length ? setpoints[i] : 0;

            // The cast depends on AqmGasType and GAS_TYPE listing their gases in the same order.
            GAS_TYPE gasType = (GAS_TYPE)gas;
            bool solved;
            fixed (byte* table = Module.Pneumatic_Segments_Ref.segments)
            {
                PNEUMATIC_SEGMENT* segments = (PNEUMATIC_SEGMENT*)table;
                GetSegs(segments, PNEUMATIC_SEGMENT_ARRAY.Count);
                // r[0] is unused, so r[g] is the total resistance of group g: R1 for the source
                // through R5 for the purge.
                double[] r = new double[6];
                for (int group = 1; group <= 5; group++)
                    r[group] = Module.GroupFlowResistance(segments, (PNEUMATIC_GROUP)group, PNEUMATIC_SUBGROUP.All, gasType, &temperatures, null);

                switch (calculation)
                {
                    case AqmPneumaticCalculationType.InletSplitPressure:
                        solved = Module.InletSplitPressureCalculation(&input, &output, r[1], r[2], r[3], r[4], r[5]);
                        break;
                    case AqmPneumaticCalculationType.InletSplitFlow:
                        solved = Module.InletSplitFlowCalculation(&input, &output, r[1], r[2], r[3], r[4], r[5]);
                        break;
                    case AqmPneumaticCalculationType.FlowFlow:
                        solved = Module.FlowFlowCalculation(&input, &output, r[1], r[2], r[3], r[4], r[5]);
                        break;
                    case AqmPneumaticCalculationType.FlowPressure:
                        solved = Module.FlowPressureCalculation(&input, &output, r[1], r[2], r[3], r[4], r[5]);
                        break;
                    case AqmPneumaticCalculationType.PressureFlow:
                        solved = Module.PressureFlowCalculation(&input, &output, r[1], r[2], r[3], r[4], r[5]);
                        break;
                    case AqmPneumaticCalculationType.PressureFlowEPC:
                        solved = Module.PressureFlowEPCCalculation(&input, &output, r[1], r[2], r[3], r[4], r[5]);
                        break;
                    // Covers PressurePressure and any value not listed above.
                    default:
                        solved = Module.PressurePressureCalculation(&input, &output, r[1], r[2], r[3], r[4], r[5]);
                        break;
                }

                // The reference point plus its resistance at the source flow gives the source
                // pressure squared; less the drop over R1 and R2 it is the pressure at the column
                // inlet, where column 1 (outlet 1) starts. That is the junction pressure (slot 16),
                // which only the pressure/pressure solver fills itself.
                double crossSection, length;
                Module.ColumnDimensions(segments, PNEUMATIC_SUBGROUP.Column1, &crossSection, &length);
                // Column 1's own resistance; r[3] minus this is the rest of outlet 1's path, which
                // is passed alongside it.
                double columnResistance = Module.GroupFlowResistance(segments, PNEUMATIC_GROUP.PNEUMATIC_GROUP_OUTLET1, PNEUMATIC_SUBGROUP.Column1, gasType, &temperatures, null);
                // Example: when slot 32 equals r[1] + r[2], start equals slot 31, and slot 16
                // becomes its square root.
                double start = output.slots[31] + (output.slots[32] - r[1] - r[2]) * output.slots[1] / Module.FlowConstant;
                // This overwrites whatever the solver left in slot 16.
                output.slots[16] = System.Math.Sqrt(start);
                // The velocity is computed from the squared pressure at the column inlet, outlet
                // 1's flow in slot 10, and the temperature of column 1's zone.
                columnVelocity = Module.ColumnLinearVelocity(&start, output.slots[10], temperatures.kelvin[(int)ZONE_INDEX.Column1],
                    0, columnResistance, r[3] - columnResistance, crossSection);
            }
            // results always has FLOW_CALCULATION.Count entries and is filled even when the solver
            // returns false.
            results = new double[FLOW_CALCULATION.Count];
            for (int i = 0; i < FLOW_CALCULATION.Count; i++)
                results[i] = output.slots[i];
            // Only the solver's flag is returned; slot 16 and the velocity are computed either
            // way.
            return solved;
        }
    }
}

/*
 * Models gas flow through a network of tubing segments and also handles temperature-ramp tables.
 * Segments are 56-byte records in a caller-supplied array: Configure_Pneumatic_Segment fills them
 * in index order, and the first record whose group lies outside 1..5 ends the list.
 * GroupFlowResistance and ColumnDimensions walk that list, turning each segment's geometry, gas
 * and zone temperature into a series resistance. The pressure/flow solvers take up to five such
 * resistances and a FLOW_CALCULATION used as an array of doubles: they read setpoint slots and
 * write result slots, and return false when no flow path exists. The ramp helpers read and edit a
 * Ramp table, and the conversion routines copy unmanaged ramp structures into managed objects.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ThermalAlgorithm;

internal partial class Module
{
    /// <summary>
    /// Converts a squared-pressure drop over a flow resistance into flow:
    /// 60·π·298.15 / (16·1013250), with π taken as 3.14159265.
    /// </summary>
    internal const double FlowConstant = 0.003466564946696891;

    /// <summary>
    /// The attribute keeps this static value at a fixed address, so native pointers into the
    /// segment array stay valid while the garbage collector runs.
    /// </summary>
    [FixedAddressValueType]
    internal static PNEUMATIC_SEGMENT_ARRAY Pneumatic_Segments_Ref;

    /// <summary>
    /// Returns false without writing anything when the index, zone, geometry or group is out of
    /// range, or when any earlier segment is still unconfigured. On success it writes the name,
    /// dimension factor, zone and group into the 56-byte record at segment_index, and it clears the
    /// group of every later record.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool Configure_Pneumatic_Segment(PNEUMATIC_SEGMENT* segments, int max_segments, int segment_index, sbyte* name, double length, double diameter, double film_thickness, ZONE_INDEX zone_id, PNEUMATIC_GROUP group)
    {
        // Valid slots run from 0 to max_segments - 1. The caller must supply a buffer of
        // max_segments × 56 bytes.
        if (segment_index < 0 || segment_index >= max_segments)
        {
            return false;
        }

        // Only zone ids 2 through 18 are accepted.
        if ((int)zone_id < 2 || (int)zone_id >= 19)
        {
            return false;
        }

        if (length < 0.0 || diameter <= 0.0)
        {
            return false;
        }

        if ((int)group < 1 || (int)group > 5)
        {
            return false;
        }

        // Segments must be configured in index order. Every earlier record must already hold a
        // group from 1 to 5, so that list walkers which stop at the first invalid group reach this
        // segment.
        for (int i = segment_index - 1; i >= 0; i--)
        {
            int previousGroup = *(int*)((byte*)segments + i * 56 + 44);

            if (previousGroup < 1 || previousGroup > 5)
            {
                return false;
            }
        }

        // Record layout: name at offset 0, dimension factor at 8, cross section at 16, length at
        // 24, a volume value at 32, zone id at 40, group at 44 and subgroup at 48.
        byte* segment = (byte*)segments + segment_index * 56;

        *(int*)segment = (int)name;

        // The dimension factor is length / r⁴, where r is the bore radius left after the film. A
        // bore closed by the film, or any negative input, stores 0. For example, diameter 0.25,
        // film 0 and length 30 give r = 0.125, r⁴ = 0.000244140625 and a factor of 122880.
        if (length >= 0.0 && diameter >= 0.0 && film_thickness >= 0.0)
        {
            double radius = diameter / 2.0 - film_thickness;

            if (radius <= 0.0)
            {
                *(double*)(segment + 8) = 0.0;
            }
            else
            {
                // Squaring twice gives r⁴ without calling Math.Pow.
                radius *= radius;

                radius *= radius;

                *(double*)(segment + 8) = length / radius;
            }
        }
        else
        {
            *(double*)(segment + 8) = 0.0;
        }

        *(int*)(segment + 40) = (int)zone_id;

        *(int*)(segment + 44) = (int)group;

        // Clearing the groups after this slot leaves a group of 0 right behind the newest segment.
        // Walkers therefore stop there even if the slots later in the buffer hold stale data.
        for (int i = segment_index + 1; i < max_segments; i++)
        {
            *(int*)((byte*)segments + i * 56 + 44) = 0;
        }

        return true;
    }

    /// <summary>
    /// Recomputes the dimension factor of every segment in the given zone, using the same length /
    /// r⁴ rule as configuration. It always returns true, even when no segment matches.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool Reconfigure_Dimensions(ZONE_INDEX zone_id, PNEUMATIC_SEGMENT* segments, double length, double diameter, double film_thickness)
    {
        byte* segment = (byte*)segments;

        // This walk stops only at a group of exactly 0, so the array needs such a terminator.
        // Configure_Pneumatic_Segment writes one into every slot after the one it configures.
        while (0 != *(int*)(segment + 44))
        {
            if ((int)zone_id == *(int*)(segment + 40))
            {
                if (length >= 0.0 && diameter >= 0.0 && film_thickness >= 0.0)
                {
                    double radius = diameter / 2.0 - film_thickness;

                    if (radius <= 0.0)
                    {
                        *(double*)(segment + 8) = 0.0;
                    }
                    else
                    {
                        radius *= radius;

                        radius *= radius;

                        *(double*)(segment + 8) = length / radius;
                    }
                }
                else
                {
                    *(double*)(segment + 8) = 0.0;
                }
            }

            // Advances one 56-byte record.
            segment += 56;
        }

        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool Reconfigure_Trap(PNEUMATIC_SEGMENT* segments, double length, double diameter, double film_thickness)
    {
        // Applies new trap dimensions to every segment registered under the Trap zone.
        return Reconfigure_Dimensions(ZONE_INDEX.Trap, segments, length, diameter, film_thickness);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool Reconfigure_Column1(PNEUMATIC_SEGMENT* segments, double length, double diameter, double film_thickness)
    {
        return Reconfigure_Dimensions(ZONE_INDEX.Column1, segments, length, diameter, film_thickness);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool Reconfigure_Column2(PNEUMATIC_SEGMENT* segments, double length, double diameter, double film_thickness)
    {
        return Reconfigure_Dimensions(ZONE_INDEX.Column1, segments, length, diameter, film_thickness);
    }

    /// <summary>
    /// Evaluates a fourth-order polynomial in T, written in Horner form, with one coefficient set
    /// for each gas. Argon and ArgonMethane share a set, and any other gas value falls through to
    /// the default set.
    /// </summary>
    internal static double Nu(double T, GAS_TYPE gas)
    {
        double result;
        switch (gas)
        {
            case GAS_TYPE.Nitrogen:
                result = 2.588612E-05 + T * (6.3369E-07 + T * (-5.404845E-10 + T * (4.822846E-13 + T * -1.912865E-16)));
                break;
            case GAS_TYPE.Helium:
                result = 3.122773E-05 + T * (6.895108E-07 + T * (-6.20924E-10 + T * (5.580602E-13 + T * -2.219618E-16)));
                break;
            case GAS_TYPE.Argon:
            case GAS_TYPE.ArgonMethane:
                result = 2.183599E-05 + T * (8.048255E-07 + T * (-5.393655E-10 + T * (4.684067E-13 + T * -1.838751E-16)));
                break;
            default:
                result = 1.404125E-05 + T * (3.129024E-07 + T * (-2.804438E-10 + T * (2.518884E-13 + T * -1.001603E-16)));
                break;
        }
        return result;
    }

    /// <summary>
    /// Resistance is the polynomial Nu at the given temperature, times that temperature, times the
    /// segment's stored dimension factor.
    /// </summary>
    internal unsafe static double FlowResistance(PNEUMATIC_SEGMENT* segment, GAS_TYPE gas, double temperature)
    {
        double dimensionFactor = *(double*)((byte*)segment + 8);

        // A closed or invalid geometry stores a factor of 0, so its resistance comes out as
        // exactly 0. The solvers below read a resistance of exactly 0.0 as an absent branch.
        if (dimensionFactor <= 0.0)
        {
            return 0.0;
        }

        return Nu(temperature, gas) * temperature * dimensionFactor;
    }

    /// <summary>
    /// Adds up, as series resistances, all segments that match the group and subgroup (subgroup All
    /// matches any subgroup). When volume is not null, it also sums each matching segment's
    /// offset-32 value scaled by 323.15 / zone temperature.
    /// </summary>
    internal unsafe static double GroupFlowResistance(PNEUMATIC_SEGMENT* segments, PNEUMATIC_GROUP group, PNEUMATIC_SUBGROUP subgroup, GAS_TYPE gas, TEMPERATURES* temperatures, double* volume)
    {
        byte* segment = (byte*)segments;

        double resistance = 0.0;

        // The volume total is reset first, so it reads 0 when no segment matches.
        if (volume != null)
        {
            *volume = 0.0;
        }

        // The walk ends at the first record whose group lies outside 1..5. That record is the
        // terminator that configuration maintains.
        while (*(int*)(segment + 44) >= 1 && *(int*)(segment + 44) <= 5)
        {
            if ((int)group == *(int*)(segment + 44) && (subgroup == PNEUMATIC_SUBGROUP.All || (int)subgroup == *(int*)(segment + 48)))
            {
                // The TEMPERATURES block is read as an array of doubles indexed by the segment's
                // zone id. A zone id of 5 reads the sixth double.
                double temperature = ((double*)temperatures)[*(int*)(segment + 40)];

                resistance += FlowResistance((PNEUMATIC_SEGMENT*)segment, gas, temperature);

                if (volume != null)
                {
                    *volume += *(double*)(segment + 32) * 323.15 / temperature;
                }
            }

            segment += 56;
        }

        return resistance;
    }

    /// <summary>
    /// Reports the cross section and length of the first segment whose subgroup matches. Both
    /// outputs stay 0 when none does, and the group is not checked.
    /// </summary>
    internal unsafe static void ColumnDimensions(PNEUMATIC_SEGMENT* segments, PNEUMATIC_SUBGROUP subgroup, double* cross_section, double* length)
    {
        byte* segment = (byte*)segments;

        *cross_section = 0.0;

        *length = 0.0;

        while (*(int*)(segment + 44) >= 1 && *(int*)(segment + 44) <= 5)
        {
            if ((int)subgroup == *(int*)(segment + 48))
            {
                *cross_section = *(double*)(segment + 16);

                *length = *(double*)(segment + 24);

                break;
            }

            segment += 56;
        }
    }

    /// <summary>
    /// The pressure equations work on squared pressures, because compressible flow through a tube
    /// goes with P_in^2 - P_out^2. FlowConstant converts the squared-pressure drop over resistance
    /// into flow.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool InletSplitPressureCalculation(FLOW_CALCULATION* setpoints, FLOW_CALCULATION* results, double flow_resistance1, double flow_resistance2, double flow_resistance3, double flow_resistance4, double flow_resistance5)
    {
        double* setpoint = (double*)setpoints;

        double* result = (double*)results;

        // The two outlet branches are in parallel: r3 leads to the pressure in slot 9 and r4 to
        // the pressure in slot 12. Their combined resistance is the harmonic sum, so r3 = r4 = 1
        // gives 0.5.
        double outletResistance = 1.0 / (1.0 / flow_resistance3 + 1.0 / flow_resistance4);

        // The equivalent outlet pressure² is a resistance-weighted mean. Slot 9 = 100, slot 12 =
        // 200 and r3 = r4 = 1 give (10000 + 40000) / 2 = 25000. This branch has no zero-resistance
        // guard, unlike the solvers below.
        double outletPressureSquared = (setpoint[9] * setpoint[9] * flow_resistance4 + setpoint[12] * setpoint[12] * flow_resistance3) / (flow_resistance3 + flow_resistance4);

        // Total flow through r1 and r2 in series, followed by the parallel outlet pair, driven by
        // the source pressure² in slot 0.
        double flow = (setpoint[0] * setpoint[0] - outletPressureSquared) * FlowConstant / (flow_resistance1 + flow_resistance2 + outletResistance);

        // Adds back the drop across the outlet pair to get the pressure² at the point where the
        // flow splits.
        double junctionPressureSquared = outletPressureSquared + flow * outletResistance / FlowConstant;

        // Each outlet branch's flow follows from the split pressure² minus that outlet's own
        // pressure², over that branch's resistance.
        result[1] = (junctionPressureSquared - setpoint[9] * setpoint[9]) * FlowConstant / flow_resistance3;

        result[5] = (junctionPressureSquared - setpoint[12] * setpoint[12]) * FlowConstant / flow_resistance4;

        result[10] = result[1];

        result[13] = result[5];

        // Slots 31 and 32 receive the equivalent downstream pressure² and the total resistance
        // that the flow sees.
        result[31] = outletPressureSquared;

        result[32] = flow_resistance1 + flow_resistance2 + outletResistance;

        // A negative pressure² is clamped to 0 rather than passed to Math.Sqrt.
        if (junctionPressureSquared >= 0.0)
        {
            result[17] = Math.Sqrt(junctionPressureSquared);
        }
        else
        {
            result[17] = 0.0;
        }
        return true;
    }

    /// <summary>
    /// Solves the network with fixed pressures at both ends. The source (slot 0, through r1) and
    /// purge (slot 4, through r5) feed a junction in parallel. The flow then passes r2 and splits
    /// between r3 (to slot 9) and r4 (to slot 12). A resistance of 0 removes its branch, and the
    /// call returns false when either end has no branch left.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool PressurePressureCalculation(FLOW_CALCULATION* setpoints, FLOW_CALCULATION* results, double flow_resistance1, double flow_resistance2, double flow_resistance3, double flow_resistance4, double flow_resistance5)
    {
        double* setpoint = (double*)setpoints;

        double* result = (double*)results;

        double outletResistance;

        double outletPressureSquared;
        // Picks the outlet model: only r3, only r4, or both in parallel with a weighted pressure².
        if (flow_resistance4 == 0.0)
        {
            if (flow_resistance3 == 0.0)
            {
                return false;
            }

            outletResistance = flow_resistance3;

            outletPressureSquared = setpoint[9] * setpoint[9];
        }
        else if (flow_resistance3 == 0.0)
        {
            outletResistance = flow_resistance4;

            outletPressureSquared = setpoint[12] * setpoint[12];
        }
        else
        {
            outletResistance = 1.0 / (1.0 / flow_resistance3 + 1.0 / flow_resistance4);

            outletPressureSquared = (setpoint[9] * setpoint[9] * flow_resistance4 + setpoint[12] * setpoint[12] * flow_resistance3) / (flow_resistance3 + flow_resistance4);
        }
        double inletResistance;
        double inletPressureSquared;
        // The inlet side gets the same treatment: only the source through r1, only the purge
        // through r5, or both merged into one equivalent source.
        if (flow_resistance5 == 0.0)
        {
            if (flow_resistance1 == 0.0)
            {
                return false;
            }

            inletResistance = flow_resistance1;

            inletPressureSquared = setpoint[0] * setpoint[0];
        }
        else if (flow_resistance1 == 0.0)
        {
            inletResistance = flow_resistance5;

            inletPressureSquared = setpoint[4] * setpoint[4];
        }
        else
        {
            inletResistance = 1.0 / (1.0 / flow_resistance1 + 1.0 / flow_resistance5);

            inletPressureSquared = (setpoint[0] * setpoint[0] * flow_resistance5 + setpoint[4] * setpoint[4] * flow_resistance1) / (flow_resistance1 + flow_resistance5);
        }
        // A single series flow from the equivalent inlet to the equivalent outlet.
        double flow = (inletPressureSquared - outletPressureSquared) * FlowConstant / (inletResistance + flow_resistance2 + outletResistance);

        // Pressure² after the inlet resistance goes to slot 16, and pressure² after r2 goes to
        // slot 17.
        double upstreamPressureSquared = inletPressureSquared - flow * inletResistance / FlowConstant;

        if (upstreamPressureSquared >= 0.0)
        {
            result[16] = Math.Sqrt(upstreamPressureSquared);
        }
        else
        {
            result[16] = 0.0;
        }

        double downstreamPressureSquared = upstreamPressureSquared - flow * flow_resistance2 / FlowConstant;

        if (downstreamPressureSquared >= 0.0)
        {
            result[17] = Math.Sqrt(downstreamPressureSquared);
        }
        else
        {
            result[17] = 0.0;
        }

        // The flow is credited to whichever inlet branches exist. With only the purge path, slots
        // 31 and 32 are written as 0.
        if (flow_resistance5 == 0.0)
        {
            result[1] = flow;

            result[15] = 0.0;

            result[31] = outletPressureSquared;

            result[32] = inletResistance + flow_resistance2 + outletResistance;
        }
        else if (flow_resistance1 == 0.0)
        {
            result[15] = flow;

            result[1] = 0.0;

            result[31] = 0.0;

            result[32] = 0.0;
        }
        else
        {
            result[1] = (result[0] * result[0] - upstreamPressureSquared) * FlowConstant / flow_resistance1;

            result[15] = flow - result[1];

            result[31] = upstreamPressureSquared;

            result[32] = flow_resistance1;
        }
        // Outlet branch flows go into slots 10 and 13, and slot 5 always receives the total flow.
        if (flow_resistance4 == 0.0)
        {
            result[10] = flow;

            result[13] = 0.0;

            result[5] = flow;
        }
        else if (flow_resistance3 == 0.0)
        {
            result[13] = flow;

            result[10] = 0.0;

            result[5] = flow;
        }
        else
        {
            result[10] = (downstreamPressureSquared - result[9] * result[9]) * FlowConstant / flow_resistance3;

            result[13] = flow - result[10];

            result[5] = flow;
        }
        return true;
    }

    /// <summary>
    /// Given the flow through r3 (slot 1) and the outlet pressures, works back up the network to
    /// the source pressure. r5 is not used.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool InletSplitFlowCalculation(FLOW_CALCULATION* setpoints, FLOW_CALCULATION* results, double flow_resistance1, double flow_resistance2, double flow_resistance3, double flow_resistance4, double flow_resistance5)
    {
        double* setpoint = (double*)setpoints;

        double* result = (double*)results;

        result[1] = setpoint[1];

        // The split-point pressure² is the slot-9 outlet pressure² plus the drop the known flow
        // causes across r3.
        double junctionPressureSquared = setpoint[9] * setpoint[9] + setpoint[1] * flow_resistance3 / FlowConstant;

        // The r4 branch flow follows from that split pressure² and the slot-12 outlet pressure.
        result[5] = (junctionPressureSquared - setpoint[12] * setpoint[12]) * FlowConstant / flow_resistance4;

        double totalFlow = result[1] + result[5];

        // Both branch flows pass through r1 and r2 in series, so their sum sets the source
        // pressure² in slot 0.
        double sourcePressureSquared = junctionPressureSquared + totalFlow * (flow_resistance1 + flow_resistance2) / FlowConstant;

        if (sourcePressureSquared >= 0.0)
        {
            result[0] = Math.Sqrt(sourcePressureSquared);
        }
        else
        {
            result[0] = 0.0;
        }
        if (junctionPressureSquared >= 0.0)
        {
            result[17] = Math.Sqrt(junctionPressureSquared);
        }
        else
        {
            result[17] = 0.0;
        }
        result[10] = result[1];

        result[13] = result[5];

        result[31] = junctionPressureSquared;

        result[32] = flow_resistance1 + flow_resistance2;

        return true;
    }

    /// <summary>
    /// Solves the network when the flows are fixed: slot 1 is the source flow and slot 5 the total.
    /// It derives the source pressure (slot 0) and purge pressure (slot 4), and returns false when
    /// an end has no branch or a required pressure² comes out negative.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool FlowFlowCalculation(FLOW_CALCULATION* setpoints, FLOW_CALCULATION* results, double flow_resistance1, double flow_resistance2, double flow_resistance3, double flow_resistance4, double flow_resistance5)
    {
        double* setpoint = (double*)setpoints;

        double* result = (double*)results;

        double outletResistance;

        double outletPressureSquared;

        if (flow_resistance4 == 0.0)
        {
            if (flow_resistance3 == 0.0)
            {
                return false;
            }

            outletResistance = flow_resistance3;

            outletPressureSquared = setpoint[9] * setpoint[9];
        }
        else if (flow_resistance3 == 0.0)
        {
            outletResistance = flow_resistance4;

            outletPressureSquared = setpoint[12] * setpoint[12];
        }
        else
        {
            outletResistance = 1.0 / (1.0 / flow_resistance3 + 1.0 / flow_resistance4);

            outletPressureSquared = (setpoint[9] * setpoint[9] * flow_resistance4 + setpoint[12] * setpoint[12] * flow_resistance3) / (flow_resistance3 + flow_resistance4);
        }
        double flow;

        // With no purge path, the source flow in slot 1 runs through the whole series chain.
        if (flow_resistance5 == 0.0)
        {
            if (flow_resistance1 == 0.0)
            {
                return false;
            }

            flow = setpoint[1];

            // Slot 5 reports the flow only when r2 is a real resistance; otherwise it reports 0.
            if (flow_resistance2 > 0.0)
            {
                result[5] = flow;
            }
            else
            {
                result[5] = 0.0;
            }
            double sourcePressureSquared = outletPressureSquared + setpoint[1] * (outletResistance + flow_resistance2 + flow_resistance1) / FlowConstant;

            if (sourcePressureSquared >= 0.0)
            {
                result[0] = Math.Sqrt(sourcePressureSquared);
            }
            else
            {
                result[0] = 0.0;
            }

            result[31] = outletPressureSquared;

            result[32] = outletResistance + flow_resistance2 + flow_resistance1;
        }
        else if (flow_resistance1 == 0.0)
        {
            // With no source path, the total flow in slot 5 enters through the purge resistance
            // r5. The purge pressure is found by adding every series drop onto the outlet
            // pressure².
            flow = setpoint[5];

            result[1] = 0.0;

            double purgePressureSquared = outletPressureSquared + flow * (outletResistance + flow_resistance2 + flow_resistance5) / FlowConstant;

            if (purgePressureSquared >= 0.0)
            {
                result[4] = Math.Sqrt(purgePressureSquared);
            }
            else
            {
                result[4] = 0.0;
            }

            result[31] = 0.0;
            result[32] = 0.0;
        }
        else
        {
            // The purge flow is whatever part of the total is not supplied by the source.
            result[15] = setpoint[5] - setpoint[1];

            flow = setpoint[5];

            // Working up from the outlet, the total flow's drop across the outlet pair and r2
            // gives the junction pressure².
            double junctionPressureSquared = outletPressureSquared + setpoint[5] * (outletResistance + flow_resistance2) / FlowConstant;

            double sourcePressureSquared = junctionPressureSquared + setpoint[1] * flow_resistance1 / FlowConstant;

            // Unlike the series cases, a negative pressure² here makes the call fail instead of
            // clamping to 0.
            if (sourcePressureSquared < 0.0)
            {
                return false;
            }

            result[0] = Math.Sqrt(sourcePressureSquared);

            double purgePressureSquared = junctionPressureSquared + result[15] * flow_resistance5 / FlowConstant;

            if (purgePressureSquared < 0.0)
            {
                return false;
            }

            result[4] = Math.Sqrt(purgePressureSquared);

            result[31] = junctionPressureSquared;

            result[32] = flow_resistance1;
        }
        if (flow_resistance4 == 0.0)
        {
            result[10] = flow;

            result[13] = 0.0;
        }
        else if (flow_resistance3 == 0.0)
        {
            result[13] = flow;

            result[10] = 0.0;
        }
        else
        {
            // Both outlets present: the total flow sets the split pressure², and each branch flow
            // follows from its own outlet pressure.
            double splitPressureSquared = outletPressureSquared + setpoint[5] * outletResistance / FlowConstant;

            result[10] = (splitPressureSquared - setpoint[9] * setpoint[9]) * FlowConstant / flow_resistance3;

            result[13] = (splitPressureSquared - setpoint[12] * setpoint[12]) * FlowConstant / flow_resistance4;
        }
        return true;
    }

    /// <summary>
    /// Holds the source flow (slot 1) and purge pressure (slot 4) fixed. When either inlet branch
    /// is missing, it falls back to FlowFlowCalculation or PressurePressureCalculation.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool FlowPressureCalculation(FLOW_CALCULATION* setpoints, FLOW_CALCULATION* results, double flow_resistance1, double flow_resistance2, double flow_resistance3, double flow_resistance4, double flow_resistance5)
    {
        if (flow_resistance5 == 0.0)
        {
            return FlowFlowCalculation(setpoints, results, flow_resistance1, flow_resistance2, flow_resistance3, flow_resistance4, flow_resistance5);
        }
        if (flow_resistance1 == 0.0)
        {
            return PressurePressureCalculation(setpoints, results, flow_resistance1, flow_resistance2, flow_resistance3, flow_resistance4, flow_resistance5);
        }
        double* setpoint = (double*)setpoints;

        double* result = (double*)results;

        double outletResistance;

        double outletPressureSquared;
        if (flow_resistance4 == 0.0)
        {
            if (flow_resistance3 == 0.0)
            {
                return false;
            }

            outletResistance = flow_resistance3;

            outletPressureSquared = setpoint[9] * setpoint[9];
        }
        else if (flow_resistance3 == 0.0)
        {
            outletResistance = flow_resistance4;

            outletPressureSquared = setpoint[12] * setpoint[12];
        }
        else
        {
            outletResistance = 1.0 / (1.0 / flow_resistance3 + 1.0 / flow_resistance4);

            outletPressureSquared = (setpoint[9] * setpoint[9] * flow_resistance4 + setpoint[12] * setpoint[12] * flow_resistance3) / (flow_resistance3 + flow_resistance4);
        }
        // Seen from the junction, the downstream path (outlet pair plus r2) and the purge path r5
        // are two parallel routes to fixed pressures. They reduce to one resistance and one
        // pressure².
        double combinedResistance = 1.0 / (1.0 / (outletResistance + flow_resistance2) + 1.0 / flow_resistance5);

        double mixedPressureSquared = (outletPressureSquared * flow_resistance5 + setpoint[4] * setpoint[4] * (outletResistance + flow_resistance2)) / (flow_resistance5 + outletResistance + flow_resistance2);

        // Injecting the known source flow into that equivalent network raises the junction above
        // the mixed pressure² by flow × resistance / FlowConstant.
        double junctionPressureSquared = mixedPressureSquared + setpoint[1] * combinedResistance / FlowConstant;

        // A negative purge flow means gas leaves through the purge path instead of entering.
        double purgeFlow = (setpoint[4] * setpoint[4] - junctionPressureSquared) * FlowConstant / flow_resistance5;

        result[15] = purgeFlow;

        // The flow downstream of the junction is the source flow plus the purge flow.
        double flow = setpoint[1] + purgeFlow;

        if (flow_resistance2 > 0.0)
        {
            result[5] = flow;
        }
        else
        {
            result[5] = 0.0;
        }

        // The source pressure sits above the junction by the source flow's drop across r1.
        double sourcePressureSquared = junctionPressureSquared + setpoint[1] * flow_resistance1 / FlowConstant;

        if (sourcePressureSquared < 0.0)
        {
            return false;
        }

        result[0] = Math.Sqrt(sourcePressureSquared);

        result[31] = junctionPressureSquared;

        result[32] = flow_resistance1;
        if (flow_resistance4 == 0.0)
        {
            result[10] = flow;
            result[13] = 0.0;
        }
        else if (flow_resistance3 == 0.0)
        {
            result[13] = flow;
            result[10] = 0.0;
        }
        else
        {
            // The outlet flow is split in inverse proportion to the resistances. Flow 3 with r3 =
            // 1 and r4 = 2 puts 2 in slot 10 and 1 in slot 13.
            result[10] = flow * flow_resistance4 / (flow_resistance3 + flow_resistance4);
            result[13] = flow * flow_resistance3 / (flow_resistance3 + flow_resistance4);
        }
        return true;
    }

    /// <summary>
    /// Holds the source pressure (slot 0) and total flow (slot 5) fixed, and falls back to the
    /// simpler solvers when an inlet branch is missing. It derives the purge pressure in slot 4.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool PressureFlowCalculation(FLOW_CALCULATION* setpoints, FLOW_CALCULATION* results, double flow_resistance1, double flow_resistance2, double flow_resistance3, double flow_resistance4, double flow_resistance5)
    {
        if (flow_resistance5 == 0.0)
        {
            return PressurePressureCalculation(setpoints, results, flow_resistance1, flow_resistance2, flow_resistance3, flow_resistance4, flow_resistance5);
        }
        if (flow_resistance1 == 0.0)
        {
            return FlowFlowCalculation(setpoints, results, flow_resistance1, flow_resistance2, flow_resistance3, flow_resistance4, flow_resistance5);
        }
        double* setpoint = (double*)setpoints;

        double* result = (double*)results;

        double outletResistance;

        double outletPressureSquared;
        if (flow_resistance4 == 0.0)
        {
            if (flow_resistance3 == 0.0)
            {
                return false;
            }

            outletResistance = flow_resistance3;

            outletPressureSquared = setpoint[9] * setpoint[9];
        }
        else if (flow_resistance3 == 0.0)
        {
            outletResistance = flow_resistance4;

            outletPressureSquared = setpoint[12] * setpoint[12];
        }
        else
        {
            outletResistance = 1.0 / (1.0 / flow_resistance3 + 1.0 / flow_resistance4);

            outletPressureSquared = (setpoint[9] * setpoint[9] * flow_resistance4 + setpoint[12] * setpoint[12] * flow_resistance3) / (flow_resistance3 + flow_resistance4);
        }
        double flow = setpoint[5];

        // The junction pressure² follows from the outlet side carrying the known total flow.
        double junctionPressureSquared = outletPressureSquared + setpoint[5] * (outletResistance + flow_resistance2) / FlowConstant;

        double sourcePressureSquared = setpoint[0] * setpoint[0];

        // The source flow is fixed by the source pressure² and the junction pressure² across r1.
        // The purge path must supply the remainder.
        double sourceFlow = (sourcePressureSquared - junctionPressureSquared) * FlowConstant / flow_resistance1;

        result[31] = junctionPressureSquared;

        result[32] = flow_resistance1;

        double purgeFlow = flow - sourceFlow;

        // The purge pressure² sits above the junction by the purge flow's drop across r5. A
        // negative result fails the call.
        double purgePressureSquared = junctionPressureSquared + purgeFlow * flow_resistance5 / FlowConstant;

        if (purgePressureSquared < 0.0)
        {
            return false;
        }

        result[4] = Math.Sqrt(purgePressureSquared);
        if (flow_resistance4 == 0.0)
        {
            result[10] = flow;
            result[13] = 0.0;
        }
        else if (flow_resistance3 == 0.0)
        {
            result[13] = flow;
            result[10] = 0.0;
        }
        else
        {
            result[10] = flow * flow_resistance4 / (flow_resistance3 + flow_resistance4);
            result[13] = flow * flow_resistance3 / (flow_resistance3 + flow_resistance4);
        }
        return true;
    }

    /// <summary>
    /// Turns a purge-flow setpoint (slot 15) into a purge pressure, writes it into the caller's
    /// setpoint slot 4, and then solves the network as pressure/pressure. The setpoints are
    /// therefore modified by this call.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool PressureFlowEPCCalculation(FLOW_CALCULATION* setpoints, FLOW_CALCULATION* results, double flow_resistance1, double flow_resistance2, double flow_resistance3, double flow_resistance4, double flow_resistance5)
    {
        if (flow_resistance5 == 0.0)
        {
            return PressurePressureCalculation(setpoints, results, flow_resistance1, flow_resistance2, flow_resistance3, flow_resistance4, flow_resistance5);
        }
        if (flow_resistance1 == 0.0)
        {
            return FlowFlowCalculation(setpoints, results, flow_resistance1, flow_resistance2, flow_resistance3, flow_resistance4, flow_resistance5);
        }
        double* setpoint = (double*)setpoints;

        double outletResistance;

        double outletPressureSquared;
        if (flow_resistance4 == 0.0)
        {
            if (flow_resistance3 == 0.0)
            {
                return false;
            }

            outletResistance = flow_resistance3;

            outletPressureSquared = setpoint[9] * setpoint[9];
        }
        else if (flow_resistance3 == 0.0)
        {
            outletResistance = flow_resistance4;

            outletPressureSquared = setpoint[12] * setpoint[12];
        }
        else
        {
            outletResistance = 1.0 / (1.0 / flow_resistance3 + 1.0 / flow_resistance4);

            outletPressureSquared = (setpoint[9] * setpoint[9] * flow_resistance4 + setpoint[12] * setpoint[12] * flow_resistance3) / (flow_resistance3 + flow_resistance4);
        }
        double sourcePressureSquared = setpoint[0] * setpoint[0];

        // From the purge branch, the source path r1 and the downstream path are two parallel
        // routes to fixed pressures. They reduce to one equivalent resistance and pressure².
        double combinedResistance = 1.0 / (1.0 / (outletResistance + flow_resistance2) + 1.0 / flow_resistance1);

        double mixedPressureSquared = (sourcePressureSquared * (outletResistance + flow_resistance2) + outletPressureSquared * flow_resistance1) / (outletResistance + flow_resistance2 + flow_resistance1);

        // The purge flow passes through r5 and then that equivalent network, so both drops are
        // added to the mixed pressure².
        double purgePressureSquared = mixedPressureSquared + setpoint[15] * (combinedResistance + flow_resistance5) / FlowConstant;

        if (purgePressureSquared < 0.0)
        {
            return false;
        }

        // Slot 4 must be written before the call below, because PressurePressureCalculation reads
        // it as the purge pressure.
        setpoint[4] = Math.Sqrt(purgePressureSquared);

        return PressurePressureCalculation(setpoints, results, flow_resistance1, flow_resistance2, flow_resistance3, flow_resistance4, flow_resistance5);
    }

    /// <summary>
    /// starting_pressure carries a squared pressure in and out. Drops across the pre-column, column
    /// and post-column resistances are subtracted in turn, and the remainder is written back so the
    /// caller can chain successive stages. The return value is the column velocity.
    /// </summary>
    internal unsafe static double ColumnLinearVelocity(double* starting_pressure, double flow, double temperature, double pre_column_resistance, double column_resistance, double post_column_resistance, double column_cross_section)
    {
        double inletPressureSquared = *starting_pressure - pre_column_resistance * flow / FlowConstant;

        double outletPressureSquared = inletPressureSquared - column_resistance * flow / FlowConstant;

        *starting_pressure = outletPressureSquared - post_column_resistance * flow / FlowConstant;

        // The remaining pressure is written back before these early exits. Callers therefore get
        // it even when the velocity is returned as 0.
        if (column_cross_section <= 0.0)
        {
            return 0.0;
        }

        if (inletPressureSquared <= 0.0)
        {
            return 0.0;
        }
        if (outletPressureSquared <= 0.0)
        {
            return 0.0;
        }

        // Reverse flow leaves the outlet pressure above the inlet. The ends are swapped and the
        // flow is negated, which keeps the ratio ≥ 1 and the velocity's sign meaningful.
        if (outletPressureSquared > inletPressureSquared)
        {
            double swap = inletPressureSquared;

            inletPressureSquared = outletPressureSquared;

            outletPressureSquared = swap;

            flow = -flow;
        }
        double inletPressure = Math.Sqrt(inletPressureSquared);

        double outletPressure = Math.Sqrt(outletPressureSquared);

        // Rescales the flow to the column-outlet pressure and temperature, using 1013250 and
        // 298.15 as the reference values. Dividing by 60 × cross section then gives the outlet
        // velocity.
        double outletFlow = flow * (1013250.0 / outletPressure) * (temperature / 298.15);

        double outletVelocity = outletFlow / (60.0 * column_cross_section);

        double pressureRatio = inletPressure / outletPressure;

        double compressionFactor;
        // The factor is 1.5·(P²−1)/(P³−1), which tends to 1 as the ratio P nears 1. Below 1.0001
        // it is fixed at 1 to avoid dividing two near-zero numbers. P = 2 gives 1.5·3/7 ≈ 0.643.
        if (pressureRatio < 1.0001)
        {
            compressionFactor = 1.0;
        }
        else
        {
            double ratioSquared = pressureRatio * pressureRatio;

            compressionFactor = 1.5 * (ratioSquared - 1.0) / (ratioSquared * pressureRatio - 1.0);
        }
        return outletVelocity * compressionFactor;
    }

    /// <summary>
    /// Zeroes all three fields of a ramp line and returns the same pointer.
    /// </summary>
    internal unsafe static AqmRampLine* ConstructRampLine(AqmRampLine* r)
    {
        r->Rate = 0.0;
        r->FinalValue = 0.0;
        r->HoldTime = 0.0;
        return r;
    }

    /// <summary>
    /// Copies rate, final value and hold time from cp into r, and returns r.
    /// </summary>
    internal unsafe static AqmRampLine* CopyRampLine(AqmRampLine* r, AqmRampLine* cp)
    {
        r->Rate = cp->Rate;

        r->FinalValue = cp->FinalValue;

        r->HoldTime = cp->HoldTime;

        return r;
    }

    internal unsafe static double InitialValue(Ramp* r)
    {
        return r->InitialValue;
    }

    /// <summary>
    /// Counts ramp lines up to the first line whose rate, temperature and time are all 0, capped at
    /// 20. Each line occupies three doubles: rate, temperature, hold time.
    /// </summary>
    internal unsafe static int RampCount(Ramp* r)
    {
        int i;

        for (i = 0; i < (int)RampLineCount.RampLineCount; i++)
        {
            if (r->Table[i * 3] == 0.0 && r->Table[i * 3 + 2] == 0.0 && r->Table[i * 3 + 1] == 0.0)
            {
                break;
            }
        }

        return i;
    }

    /// <summary>
    /// The line number is 1-based; numbers outside 1..20 return 0 instead of reading past the
    /// table.
    /// </summary>
    internal unsafe static double RampRate(Ramp* r, int numramp)
    {
        if (numramp > (int)RampLineCount.RampLineCount || numramp < 1)
        {
            return 0.0;
        }

        return r->Table[(numramp - 1) * 3];
    }

    /// <summary>
    /// Takes a 0-based index, unlike the 1-based setters. InitRampLine(r, n) zeroes the line that
    /// follows n ramps, making it the terminator RampCount stops at. Indexes of 20 or more are
    /// ignored.
    /// </summary>
    internal unsafe static void InitRampLine(Ramp* r, int ramps)
    {
        if (ramps < (int)RampLineCount.RampLineCount)
        {
            r->Table[ramps * 3 + 1] = 0.0;

            r->Table[ramps * 3 + 2] = 0.0;

            r->Table[ramps * 3] = 0.0;
        }
    }

    internal unsafe static double RampTemp(Ramp* r, int numramp)
    {
        if (numramp > (int)RampLineCount.RampLineCount || numramp < 1)
        {
            return 0.0;
        }

        return r->Table[(numramp - 1) * 3 + 1];
    }

    internal unsafe static void SetInitialValue(Ramp* r, double val)
    {
        r->InitialValue = val;
    }

    internal unsafe static void SetInitialTime(Ramp* r, double val)
    {
        r->InitialTime = val;
    }

    internal unsafe static double PostRunTime(Ramp* r)
    {
        return r->PostRunTime;
    }

    internal unsafe static double PostRunTemp(Ramp* r)
    {
        return r->PostRunValue;
    }

    internal unsafe static void SetRampRate(Ramp* r, int rampnum, double val)
    {
        if (rampnum <= (int)RampLineCount.RampLineCount && rampnum >= 1)
        {
            r->Table[(rampnum - 1) * 3] = val;
        }
    }

    internal unsafe static void SetRampTemp(Ramp* r, int rampnum, double val)
    {
        if (rampnum <= (int)RampLineCount.RampLineCount && rampnum >= 1)
        {
            r->Table[(rampnum - 1) * 3 + 1] = val;
        }
    }

    internal unsafe static double InitialTime(Ramp* r)
    {
        return r->InitialTime;
    }

    internal unsafe static void SetRampTime(Ramp* r, int rampnum, double val)
    {
        if (rampnum <= (int)RampLineCount.RampLineCount && rampnum >= 1)
        {
            r->Table[(rampnum - 1) * 3 + 2] = val;
        }
    }

    internal unsafe static double RampTime(Ramp* r, int rampnum)
    {
        if (rampnum > (int)RampLineCount.RampLineCount || rampnum < 1)
        {
            return 0.0;
        }

        return r->Table[(rampnum - 1) * 3 + 2];
    }

    /// <summary>
    /// Zeroes all 20 lines, so RampCount then returns 0.
    /// </summary>
    internal unsafe static void InitTable(Ramp* r)
    {
        for (int i = 0; i < (int)RampLineCount.RampLineCount; i++)
        {
            r->Table[i * 3 + 1] = 0.0;

            r->Table[i * 3 + 2] = 0.0;

            r->Table[i * 3] = 0.0;
        }
    }

    /// <summary>
    /// Resets the post-run time, the initial time and the table. InitialValue, PostRunValue and
    /// ZoneOn are left unchanged.
    /// </summary>
    internal unsafe static void Init(Ramp* r)
    {
        r->PostRunTime = 0.0;

        r->InitialTime = 0.0;

        InitTable(r);
    }

    /// <summary>
    /// Returns the highest temperature among the initial value and the lines before the first
    /// zero-rate line.
    /// </summary>
    internal unsafe static double MaxRampTemp(Ramp* ramp)
    {
        double maxTemp = InitialValue(ramp);

        // RampCount is evaluated again on every iteration, and a zero rate ends the scan even when
        // later lines are nonzero.
        for (int i = 1; i <= RampCount(ramp); i++)
        {
            if (RampRate(ramp, i) == 0.0)
            {
                break;
            }

            if (RampTemp(ramp, i) > maxTemp)
            {
                maxTemp = RampTemp(ramp, i);
            }
        }

        return maxTemp;
    }

    /// <summary>
    /// Same scan as MaxRampTemp, except the post-run value is also considered.
    /// </summary>
    internal unsafe static double MaxRampPlusPostRun(Ramp* ramp)
    {
        double maxTemp = InitialValue(ramp);

        for (int i = 1; i <= RampCount(ramp); i++)
        {
            if (RampRate(ramp, i) == 0.0)
            {
                break;
            }

            if (RampTemp(ramp, i) > maxTemp)
            {
                maxTemp = RampTemp(ramp, i);
            }
        }

        // The post-run value counts only when a post-run time is set.
        if (PostRunTime(ramp) > 0.0)
        {
            double postRunTemp = PostRunTemp(ramp);

            if (postRunTemp > maxTemp)
            {
                maxTemp = postRunTemp;
            }
        }

        return maxTemp;
    }

    /// <summary>
    /// Builds a single-ramp profile in copy. It starts at the source's initial value plus offset,
    /// clamped to min, and climbs to max at a rate that reaches max within the source's own
    /// duration. The rate is never slower than the steepest average climb implied by any source
    /// line.
    /// </summary>
    internal unsafe static void OffsetRamp(Ramp* source, Ramp* copy, double offset, double min, double max)
    {
        int i = 0;

        double elapsedTime;

        double startTemp = InitialValue(source) + offset;

        double rate;

        double maxRate = 0.0;
        // A degenerate window produces a flat profile at min with no ramp lines.
        if (max <= min)
        {
            SetInitialValue(copy, min);

            SetInitialTime(copy, 0.0);

            SetRampRate(copy, 1, 0.0);

            InitRampLine(copy, 0);

            return;
        }
        // When the offset start already exceeds max, the profile is held flat at max.
        if (startTemp > max)
        {
            SetInitialValue(copy, max);

            SetInitialTime(copy, 0.0);

            SetRampRate(copy, 1, 0.0);

            InitRampLine(copy, 0);

            return;
        }
        if (startTemp < min)
        {
            startTemp = min;
        }

        // Elapsed time begins with the source's initial hold. previousTemp stays un-offset because
        // the source's line temperatures are un-offset.
        elapsedTime = InitialTime(source);

        double previousTemp = InitialValue(source);

        for (i = 1; i <= RampCount(source); i++)
        {
            if (RampRate(source, i) == 0.0)
            {
                break;
            }

            // When a line would overshoot max after the offset, only the time to climb from the
            // previous temperature to max is added, and the scan stops.
            if (RampTemp(source, i) + offset > max)
            {
                elapsedTime += (max - offset - previousTemp) / RampRate(source, i);

                break;
            }

            // Otherwise the line's climb time, (temperature − previous) / rate, and its hold time
            // are both added.
            elapsedTime += (RampTemp(source, i) - previousTemp) / RampRate(source, i) + RampTime(source, i);

            if (elapsedTime > 0.0)
            {
                // Average rate from the offset start to this line's offset temperature. Example:
                // start 60, line to 150 with offset 10, elapsed 17 gives (160 − 60) / 17 ≈ 5.88.
                double averageRate = (RampTemp(source, i) + offset - startTemp) / elapsedTime;

                if (averageRate > maxRate)
                {
                    maxRate = averageRate;
                }
            }

            previousTemp = RampTemp(source, i);
        }

        SetInitialValue(copy, startTemp);

        SetInitialTime(copy, 0.0);

        // Zero elapsed time would divide by zero, so that case is given no ramp.
        if (elapsedTime == 0.0)
        {
            rate = 0.0;
        }
        else
        {
            // Continuing the example with max 200: (200 − 60) / 17 ≈ 8.24. This exceeds 5.88 and
            // is kept.
            rate = (max - startTemp) / elapsedTime;

            if (maxRate > rate)
            {
                rate = maxRate;
            }
        }
        SetRampRate(copy, 1, rate);

        SetRampTemp(copy, 1, max);

        SetRampTime(copy, 1, 0.0);

        if (rate == 0.0)
        {
            InitRampLine(copy, 0);

            return;
        }
        InitRampLine(copy, 1);
    }

    /// <summary>
    /// Passes each of the seventeen zone ramps to ConstructRamp and returns the same pointer.
    /// </summary>
    internal unsafe static AqmThermalParameters* ConstructThermalParameters(AqmThermalParameters* r)
    {
        ConstructRamp(&r->InletPRT);

        ConstructRamp(&r->Inlet);

        ConstructRamp(&r->Trap);

        ConstructRamp(&r->Little_Bus);

        ConstructRamp(&r->Main_Bus);

        ConstructRamp(&r->Column_Connector1);

        ConstructRamp(&r->Column_Connector2);

        ConstructRamp(&r->Oven);

        ConstructRamp(&r->D1_Tail);

        ConstructRamp(&r->D1_Heater);

        ConstructRamp(&r->FPD_Emission_Block);

        ConstructRamp(&r->D2_Tail);

        ConstructRamp(&r->MSD_Bus);

        ConstructRamp(&r->D2_Heater);

        ConstructRamp(&r->MSD_Transfer);

        ConstructRamp(&r->D2_Bus);

        ConstructRamp(&r->GSV_LSV_Aux);

        return r;
    }

    /// <summary>
    /// Copies the three ramp-line fields into a new managed object.
    /// </summary>
    internal unsafe static Agilent.Analytical.Aqm.FlowCalculations.AqmRampLine RampLine_To_AqmRampLine(AqmRampLine* input)
    {
        Agilent.Analytical.Aqm.FlowCalculations.AqmRampLine result = new Agilent.Analytical.Aqm.FlowCalculations.AqmRampLine();

        result.FinalValue = input->FinalValue;

        result.HoldTime = input->HoldTime;

        result.Rate = input->Rate;

        return result;
    }

    /// <summary>
    /// Builds a managed ramp from the unmanaged one: the scalars are copied, and each three-double
    /// table line is read as a ramp line.
    /// </summary>
    internal unsafe static Agilent.Analytical.Aqm.FlowCalculations.AqmRamp Ramp_To_AqmRamp(Ramp* input)
    {
        Agilent.Analytical.Aqm.FlowCalculations.AqmRamp result = new Agilent.Analytical.Aqm.FlowCalculations.AqmRamp();

        result.InitialTime = input->InitialTime;

        result.InitialValue = input->InitialValue;

        result.PostRunTime = input->PostRunTime;

        result.PostRunValue = input->PostRunValue;

        // Any nonzero byte maps to true.
        result.ZoneOn = input->ZoneOn != 0;

        // Table line i starts at double i × 3, and its rate, temperature and hold order matches
        // the Rate, FinalValue and HoldTime layout of the ramp-line struct. Entries 0 through 19
        // of result.Table are written.
        for (int i = 0; i < (int)RampLineCount.RampLineCount; i++)
        {
            result.Table[i] = RampLine_To_AqmRampLine((AqmRampLine*)(input->Table + i * 3));
        }

        return result;
    }

    /// <summary>
    /// Converts each of the seventeen zone ramps field by field, matching names from the unmanaged
    /// structure to the managed one.
    /// </summary>
    internal unsafe static Agilent.Analytical.Aqm.FlowCalculations.AqmThermalParameters ThermalParameters_To_AqmThermalParameters(AqmThermalParameters* input)
    {
        Agilent.Analytical.Aqm.FlowCalculations.AqmThermalParameters result = new Agilent.Analytical.Aqm.FlowCalculations.AqmThermalParameters();

        result.Column_Connector1 = Ramp_To_AqmRamp(&input->Column_Connector1);

        result.Column_Connector2 = Ramp_To_AqmRamp(&input->Column_Connector2);

        result.D1_Heater = Ramp_To_AqmRamp(&input->D1_Heater);

        result.D1_Tail = Ramp_To_AqmRamp(&input->D1_Tail);

        result.D2_Bus = Ramp_To_AqmRamp(&input->D2_Bus);

        result.D2_Heater = Ramp_To_AqmRamp(&input->D2_Heater);

        result.MSD_Transfer = Ramp_To_AqmRamp(&input->MSD_Transfer);

        result.D2_Tail = Ramp_To_AqmRamp(&input->D2_Tail);

        result.MSD_Bus = Ramp_To_AqmRamp(&input->MSD_Bus);

        result.FPD_Emission_Block = Ramp_To_AqmRamp(&input->FPD_Emission_Block);

        result.GSV_LSV_Aux = Ramp_To_AqmRamp(&input->GSV_LSV_Aux);

        result.Inlet = Ramp_To_AqmRamp(&input->Inlet);

        result.InletPRT = Ramp_To_AqmRamp(&input->InletPRT);

        result.Little_Bus = Ramp_To_AqmRamp(&input->Little_Bus);

        result.Main_Bus = Ramp_To_AqmRamp(&input->Main_Bus);

        result.Oven = Ramp_To_AqmRamp(&input->Oven);

        result.Trap = Ramp_To_AqmRamp(&input->Trap);

        return result;
    }
}

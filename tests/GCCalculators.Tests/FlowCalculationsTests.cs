/*
 * Exercises the pneumatic module directly through unsafe pointers: segment tables, group
 * resistance sums, the pressure and flow solvers, column velocity, temperature ramps, and the
 * helper that builds segments for a bus. Pressures are raw values with Atm as the absolute outlet.
 * The solvers are checked mostly by round trips, feeding one solver's results to another and
 * expecting the first inputs back. Solve calls a solver the way the helper does, so any setpoint a
 * solver writes is visible to the caller.
 */
using System;
using Agilent.Analytical.Aqm.FlowCalculations;
using AqmFlowCalculations;
using ThermalAlgorithm;
using Xunit;

public unsafe class FlowCalculationsTests
{
    /// <summary>
    /// Flow constant for the checks here: flow is the squared-pressure drop times K over the
    /// resistance.
    /// </summary>
    const double K = 0.003466564946696891;
    const double Atm = 1013250;

    /// <summary>
    /// The module's solver shape: setpoint and result blocks plus resistances R1 to R5.
    /// </summary>
    internal delegate bool Solver(FLOW_CALCULATION* setpoints, FLOW_CALCULATION* results, double r1, double r2, double r3, double r4, double r5);

    // Runs a solver the way the helper does: the results start as a copy of the setpoints.
    static bool Solve(Solver solver, double[] setpoints, out double[] results, params double[] r)
    {
        // Results start equal to the setpoints, so any slot a solver leaves alone keeps its given
        // value.
        FLOW_CALCULATION input = default(FLOW_CALCULATION), output = default(FLOW_CALCULATION);
        for (int i = 0; i < setpoints.Length; i++)
            input.slots[i] = output.slots[i] = setpoints[i];
        bool solved = solver(&input, &output, r[0], r[1], r[2], r[3], r[4]);
        results = new double[FLOW_CALCULATION.Count];
        for (int i = 0; i < results.Length; i++)
        {
            results[i] = output.slots[i];
            // Setpoints are copied back too, because some solvers fill in an unknown input slot.
            if (i < setpoints.Length) setpoints[i] = input.slots[i];
        }
        return solved;
    }

    static double[] Setpoints(params (int slot, double value)[] values)
    {
        // Sixteen slots cover every index these tests use, 0 to 15, and unlisted slots stay 0.
        double[] s = new double[16];
        foreach (var v in values) s[v.slot] = v.value;
        return s;
    }

    /// <summary>
    /// The ratio must be 1 to nine decimals, so huge raw pressures and tiny flows are judged alike.
    /// An expected 0 gives a non-finite ratio and fails.
    /// </summary>
    static void Close(double expected, double actual) => Assert.Equal(1.0, actual / expected, 9);

    [Fact]
    public void ColumnBusPressurePressureGivesPoiseuilleFlowAndVelocity()
    {
        var helper = new AqmFlowCalculationsHelper(AqmBusType.Column, default(AqmDetType), default(AqmDetType));
        var thermal = new AqmThermalCalculationsHelper().GetThermalParameters();
        // Trap and oven are both at 313.15 K, so both resistances below use the same temperature.
        thermal.Trap.InitialValue = thermal.Oven.InitialValue = 313.15;
        // Inlet is 1e6 raw above atmosphere at slot 0, and the outlet Atm is at slot 9.
        double[] sp = Setpoints((0, Atm + 1e6), (9, Atm));

        Assert.True(helper.Calculate(AqmPneumaticCalculationType.PressurePressure, AqmGasType.Helium, thermal, sp, out double[] res, out double velocity));

        double T = 313.15, nuT = Module.Nu(T, GAS_TYPE.Helium) * T, bore = 0.016 - 0.00005;
        // Trap has length 79.3 and radius 0.0265, the column length 3000 and radius 0.016 −
        // 0.00005, each scaled by Nu(T)·T.
        double r1 = nuT * 79.3 / Math.Pow(0.0265, 4), r3 = nuT * 3000 / Math.Pow(bore, 4);
        double flow = (sp[0] * sp[0] - Atm * Atm) * K / (r1 + r3);
        // The same flow must appear at slots 5 and 10, since the two segments carry it in series.
        Close(flow, res[5]);
        Close(flow, res[10]);
        // Pressure after the trap as a ratio to Atm, which feeds the velocity factor j.
        double ratio = Math.Sqrt(sp[0] * sp[0] - r1 * flow / K) / Atm;
        double j = 1.5 * (ratio * ratio - 1) / (ratio * ratio * ratio - 1);
        Close(flow * (T / 298.15) / (60 * 3.14159 * bore * bore) * j, velocity);
    }

    [Fact]
    public void ConfigureRejectsBadArgumentsAndEndsTheTable()
    {
        PNEUMATIC_SEGMENT* s = stackalloc PNEUMATIC_SEGMENT[4];
        for (int i = 0; i < 4; i++) s[i].group = PNEUMATIC_GROUP.PNEUMATIC_GROUP_UNKNOWN;
        Func<int, ZONE_INDEX, double, double, PNEUMATIC_GROUP, bool> configure = (index, zone, length, diameter, group) =>
            Module.Configure_Pneumatic_Segment(s, 4, index, (sbyte*)7, length, diameter, 0, zone, group);

        // These are all refused: an index outside 0–3, zone values 1 and 19, a zero diameter, a
        // negative length, group 6, and index 1 in this table. No refused call changes entry 0.
        Assert.False(configure(-1, ZONE_INDEX.Trap, 1, 1, PNEUMATIC_GROUP.PNEUMATIC_GROUP_SOURCE));
        Assert.False(configure(4, ZONE_INDEX.Trap, 1, 1, PNEUMATIC_GROUP.PNEUMATIC_GROUP_SOURCE));
        Assert.False(configure(0, (ZONE_INDEX)1, 1, 1, PNEUMATIC_GROUP.PNEUMATIC_GROUP_SOURCE));
        Assert.False(configure(0, (ZONE_INDEX)19, 1, 1, PNEUMATIC_GROUP.PNEUMATIC_GROUP_SOURCE));
        Assert.False(configure(0, ZONE_INDEX.Trap, 1, 0, PNEUMATIC_GROUP.PNEUMATIC_GROUP_SOURCE));
        Assert.False(configure(0, ZONE_INDEX.Trap, -1, 1, PNEUMATIC_GROUP.PNEUMATIC_GROUP_SOURCE));
        Assert.False(configure(0, ZONE_INDEX.Trap, 1, 1, (PNEUMATIC_GROUP)6));
        Assert.False(configure(1, ZONE_INDEX.Trap, 1, 1, PNEUMATIC_GROUP.PNEUMATIC_GROUP_SOURCE));
        Assert.Equal(PNEUMATIC_GROUP.PNEUMATIC_GROUP_UNKNOWN, s[0].group);

        s[1].group = s[2].group = PNEUMATIC_GROUP.PNEUMATIC_GROUP_OUTLET1;
        // With entries 1 and 2 marked, configuring entry 0 stores the name pointer value 7 and the
        // zone. It also stores length over radius to the fourth: 30 / 0.25⁴ = 7680 for diameter
        // 0.5.
        Assert.True(configure(0, ZONE_INDEX.Column1, 30, 0.5, PNEUMATIC_GROUP.PNEUMATIC_GROUP_OUTLET1));
        Assert.Equal(7u, s[0].name);
        Assert.Equal(30 / Math.Pow(0.25, 4), s[0].l_over_r4, 6);
        Assert.Equal(ZONE_INDEX.Column1, s[0].zone_id);
        // Entries after the configured one are reset to unknown.
        Assert.Equal(PNEUMATIC_GROUP.PNEUMATIC_GROUP_UNKNOWN, s[1].group);
        Assert.Equal(PNEUMATIC_GROUP.PNEUMATIC_GROUP_UNKNOWN, s[2].group);
    }

    [Fact]
    public void GroupFlowResistanceSumsAGroupOrOneSubgroupUpToTheEnd()
    {
        PNEUMATIC_SEGMENT* s = stackalloc PNEUMATIC_SEGMENT[4];
        // Entry 2 is unknown, so the source-group sum stops there, and entry 3 is not counted even
        // though it is in the group.
        PNEUMATIC_GROUP[] groups = { PNEUMATIC_GROUP.PNEUMATIC_GROUP_SOURCE, PNEUMATIC_GROUP.PNEUMATIC_GROUP_SOURCE, PNEUMATIC_GROUP.PNEUMATIC_GROUP_UNKNOWN, PNEUMATIC_GROUP.PNEUMATIC_GROUP_SOURCE };
        for (int i = 0; i < 4; i++)
        {
            s[i].group = groups[i];
            // Resistances are 1e9 to 4e9 and each volume is 10. Entry 0 is the trap at 400 K, the
            // rest column 1 at 300 K.
            s[i].l_over_r4 = 1e9 * (i + 1);
            s[i].volume = 10;
            s[i].zone_id = i == 0 ? ZONE_INDEX.Trap : ZONE_INDEX.Column1;
            s[i].subgroup = i == 0 ? PNEUMATIC_SUBGROUP.Trap : PNEUMATIC_SUBGROUP.Column1;
        }
        TEMPERATURES t = default(TEMPERATURES);
        t.kelvin[(int)ZONE_INDEX.Trap] = 400;
        t.kelvin[(int)ZONE_INDEX.Column1] = 300;
        double volume;

        double all = Module.GroupFlowResistance(s, PNEUMATIC_GROUP.PNEUMATIC_GROUP_SOURCE, PNEUMATIC_SUBGROUP.All, GAS_TYPE.Nitrogen, &t, &volume);
        // Restricting to the column 1 subgroup keeps only entry 1, and a null volume pointer is
        // accepted.
        double column = Module.GroupFlowResistance(s, PNEUMATIC_GROUP.PNEUMATIC_GROUP_SOURCE, PNEUMATIC_SUBGROUP.Column1, GAS_TYPE.Nitrogen, &t, null);

        Close(Module.Nu(400, GAS_TYPE.Nitrogen) * 400 * 1e9 + Module.Nu(300, GAS_TYPE.Nitrogen) * 300 * 2e9, all);
        Close(Module.Nu(300, GAS_TYPE.Nitrogen) * 300 * 2e9, column);
        // Volumes are scaled by 323.15 over each zone's temperature: 10 × 323.15/400 + 10 ×
        // 323.15/300 ≈ 8.08 + 10.77 = 18.85.
        Close(10 * 323.15 / 400 + 10 * 323.15 / 300, volume);
        // A group with no entries before the end sums to 0.
        Assert.Equal(0, Module.GroupFlowResistance(s, PNEUMATIC_GROUP.PNEUMATIC_GROUP_OUTLET1, PNEUMATIC_SUBGROUP.All, GAS_TYPE.Nitrogen, &t, null));
    }

    /// <summary>
    /// R1 to R5 with every branch present.
    /// </summary>
    static readonly double[] Full = { 4e8, 1e8, 6e8, 9e8, 5e8 };

    [Fact]
    public void FlowSolversInvertThePressureSolution()
    {
        // Inputs are 3e6 at slot 0, 2.5e6 at slot 4, Atm at slot 9 and 1.2e6 at slot 12.
        double[] sp = Setpoints((0, 3e6), (4, 2.5e6), (9, Atm), (12, 1.2e6));
        Assert.True(Solve(Module.PressurePressureCalculation, sp, out double[] pp, Full));
        // Flow balance: slot 5 equals slot 1 plus slot 15, and also slot 10 plus slot 13.
        Close(pp[1] + pp[15], pp[5]);
        Close(pp[5], pp[10] + pp[13]);

        // Feeding the solved flows at slots 1 and 5 back must return the pressures at slots 0 and
        // 4 and the same flow at slot 10.
        Assert.True(Solve(Module.FlowFlowCalculation, Setpoints((1, pp[1]), (5, pp[5]), (9, Atm), (12, 1.2e6)), out double[] ff, Full));
        Close(3e6, ff[0]);
        Close(2.5e6, ff[4]);
        Close(pp[10], ff[10]);

        // Flow 1 with pressure 4 gives back pressure 0 and flow 15, and pressure 0 with flow 5
        // gives back pressure 4.
        Assert.True(Solve(Module.FlowPressureCalculation, Setpoints((1, pp[1]), (4, 2.5e6), (9, Atm), (12, 1.2e6)), out double[] fp, Full));
        Close(3e6, fp[0]);
        Close(pp[15], fp[15]);

        Assert.True(Solve(Module.PressureFlowCalculation, Setpoints((0, 3e6), (5, pp[5]), (9, Atm), (12, 1.2e6)), out double[] pf, Full));
        Close(2.5e6, pf[4]);

        // The EPC variant takes flow 15 and writes the solved pressure into setpoint slot 4, which
        // Solve copies back. Its slot 5 result must match.
        double[] epc = Setpoints((0, 3e6), (15, pp[15]), (9, Atm), (12, 1.2e6));
        Assert.True(Solve(Module.PressureFlowEPCCalculation, epc, out double[] ep, Full));
        Close(2.5e6, epc[4]);
        Close(pp[5], ep[5]);

        // With both outlets at Atm, the inlet-split pair inverts: the slot 1 flow solves back to
        // 3e6 and the same slot 5 flow.
        Assert.True(Solve(Module.InletSplitPressureCalculation, Setpoints((0, 3e6), (9, Atm), (12, Atm)), out double[] isp, Full));
        Assert.True(Solve(Module.InletSplitFlowCalculation, Setpoints((1, isp[1]), (9, Atm), (12, Atm)), out double[] isf, Full));
        Close(3e6, isf[0]);
        Close(isp[5], isf[5]);
    }

    [Fact]
    public void OneSidedBranchesRoundTripAndAbsentPairsFail()
    {
        // Source only (R5 = 0).
        double[] noPurge = { 4e8, 1e8, 6e8, 0, 0 };
        // With R4 and R5 zero, only the source branch is solved, and the flow-flow round trip
        // still returns 3e6.
        Assert.True(Solve(Module.PressurePressureCalculation, Setpoints((0, 3e6), (9, Atm)), out double[] pp, noPurge));
        Assert.True(Solve(Module.FlowFlowCalculation, Setpoints((1, pp[1]), (9, Atm)), out double[] ff, noPurge));
        Close(3e6, ff[0]);

        // Purge only (R1 = 0): the flow is the column flow at slot 5.
        double[] purgeOnly = { 0, 1e8, 6e8, 0, 5e8 };
        // With R1 zero, the pressure is given at slot 4. Its slot 15 flow, given at slot 5, must
        // give back 2.5e6.
        Assert.True(Solve(Module.PressurePressureCalculation, Setpoints((4, 2.5e6), (9, Atm)), out pp, purgeOnly));
        Assert.True(Solve(Module.FlowFlowCalculation, Setpoints((5, pp[15]), (9, Atm)), out ff, purgeOnly));
        Close(2.5e6, ff[4]);

        double[] sp = Setpoints((0, 3e6), (1, 5), (4, 2e6), (5, 5), (9, Atm), (12, Atm));
        foreach (Solver solver in new Solver[] { Module.PressurePressureCalculation, Module.FlowFlowCalculation, Module.FlowPressureCalculation, Module.PressureFlowCalculation })
        {
            // Each of the four solvers fails when R1 and R5 are both zero, or when R3 and R4 both
            // are.
            Assert.False(Solve(solver, sp, out _, 0, 1e8, 6e8, 9e8, 0));
            Assert.False(Solve(solver, sp, out _, 4e8, 1e8, 0, 0, 5e8));
        }
    }

    [Fact]
    public void ColumnLinearVelocityHandlesLowRatioReverseFlowAndNoBore()
    {
        double start = 4e12, flow = 2, r = 1e9;
        // Zero area gives velocity 0, but the squared start pressure is still lowered in place by
        // r × flow / K.
        Assert.Equal(0, Module.ColumnLinearVelocity(&start, flow, 300, 0, r, 0, 0));
        Assert.Equal(4e12 - r * flow / K, start);

        double nearlyFlat = 4e12;
        // When the ends barely differ, velocity is the flow times Atm over the end pressure and
        // T/298.15, over 60 × area, without the j factor.
        double u = Module.ColumnLinearVelocity(&nearlyFlat, 1e-6, 300, 0, r, 0, 0.001);
        Close(1e-6 * (Atm / Math.Sqrt(4e12 - r * 1e-6 / K)) * (300 / 298.15) / (60 * 0.001), u);

        // A negative flow from the lower end must give the same velocity as the positive flow from
        // the higher end. The forward call lowers its start back to start.
        double forwardStart = start + r * flow / K, reverseStart = start;
        double forward = Module.ColumnLinearVelocity(&forwardStart, flow, 300, 0, r, 0, 0.001);
        double reverse = Module.ColumnLinearVelocity(&reverseStart, -flow, 300, 0, r, 0, 0.001);
        Close(forward, reverse);
        Assert.Equal(start, forwardStart, 0);
    }

    [Fact]
    public void RampFunctionsCountLinesAndOffsetRamps()
    {
        Ramp source = default(Ramp), copy = default(Ramp);
        Module.ConstructRamp(&source);
        Module.SetInitialValue(&source, 313.15);
        Module.SetInitialTime(&source, 1);
        double[,] lines = { { 10, 373.15, 2 }, { 20, 473.15, 5 }, { 0, 573.15, 0 } };
        for (int i = 0; i < 3; i++)
        {
            Module.SetRampRate(&source, i + 1, lines[i, 0]);
            Module.SetRampTemp(&source, i + 1, lines[i, 1]);
            Module.SetRampTime(&source, i + 1, lines[i, 2]);
        }
        // Three lines are counted, yet the maximum ignores the zero-rate line's 573.15.
        Assert.Equal(3, Module.RampCount(&source));
        Assert.Equal(473.15, Module.MaxRampTemp(&source));

        // The copy starts 10 above the source, at 323.15, and becomes one line reaching 450.
        Module.OffsetRamp(&source, &copy, 10, 300, 450);
        Assert.Equal(323.15, Module.InitialValue(&copy), 9);
        Assert.Equal(1, Module.RampCount(&copy));
        // The rate spans 323.15 to 450 over the source's time to reach 450 − 10: 1 + 6 + 2 + (440
        // − 373.15)/20 ≈ 12.34, giving about 10.28.
        Assert.Equal((450 - 323.15) / (1 + 8 + (450 - 10 - 373.15) / 20), Module.RampRate(&copy, 1), 9);
        Assert.Equal(450, Module.RampTemp(&copy, 1));

        // With 450 as the fourth argument, the copy starts at 450 and has no ramp lines.
        Module.OffsetRamp(&source, &copy, 10, 450, 450);
        Assert.Equal(450, Module.InitialValue(&copy));
        Assert.Equal(0, Module.RampCount(&copy));
    }

    [Fact]
    public void InitLeavesOutEmptyColumnsAndUpdateSegmentsFollowsDimensionEdits()
    {
        var helper = new AqmFlowCalculationsHelper(AqmBusType.Column, default(AqmDetType), default(AqmDetType));
        // For the column bus, the helper builds only the trap and column 1, in that order.
        Assert.Equal(new[] { "Trap", "Column 1" }, helper.m_segs.ConvertAll(s => s.szName));
        AqmPneumaticSegment column = helper.m_segs[1];
        Assert.Equal(AqmZoneId.Column1, column.Zone);
        // Area uses radius 0.01595 (0.016 − 0.00005) and π as 3.14159, and volume is that area
        // times length 3000.
        Close(3.14159 * 0.01595 * 0.01595, column.cross_section);
        Close(column.cross_section * 3000, column.volume);

        column.dimensions.Diameter_cm = 0.0001;
        helper.UpdateSegments();
        // A diameter of 0.0001 zeroes resistance, area and volume, and the pressure-pressure
        // calculation then reports failure.
        Assert.Equal(0, column.l_over_r4);
        Assert.Equal(0, column.cross_section);
        Assert.Equal(0, column.volume);
        var thermal = new AqmThermalCalculationsHelper().GetThermalParameters();
        Assert.False(helper.Calculate(AqmPneumaticCalculationType.PressurePressure, AqmGasType.Helium, thermal, Setpoints((0, 2e6), (9, Atm)), out _, out _));

        // A negative length also zeroes area and volume.
        column.dimensions.Length_cm = -1;
        helper.UpdateSegments();
        Assert.Equal(0, column.cross_section);
        Assert.Equal(0, column.volume);
    }
}

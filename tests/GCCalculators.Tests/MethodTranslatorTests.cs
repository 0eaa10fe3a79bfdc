/*
 * Checks the method translator by driving its original and translated panels, and by calling the
 * Model and FlowEngine math directly. Recalculate is expected to hold the quantity that was set
 * and solve the others from it. The FlowEngine functions must invert each other and agree with the
 * pneumatic module's column velocity. Boxes are committed through the UI helper from the
 * calculator tests.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Agilent.Analytical.Aqm.FlowCalculations;
using GC_Calculator_Tools;
using Xunit;

using Model = GC_Calculator_Tools.MethodTranslator.Model;

public class MethodTranslatorTests
{
    /// <summary>
    /// Relative check: the ratio must be 1 to six decimals.
    /// </summary>
    static void Close(double expected, double actual) => Assert.Equal(1.0, actual / expected, 6);

    [Fact]
    public void TranslationToAShorterNarrowerColumnAtSpeedGainTwo()
    {
        using (var mt = new MethodTranslator())
        {
            var ui = UI.Find<MethodTranslator.ModelUI>(mt, "translatedUI");
            Model o = mt.original, t = mt.translated;
            UI.Commit(ui.ctrlLength.box, "15");
            UI.Commit(ui.ctrlDiam.box, "100");
            UI.Find<CheckBox>(mt, "chkPhaseLock").Checked = true;
            // Translates to length 15 and diameter 100 with the phase ratio locked, at twice the
            // speed.
            UI.Commit(ui.ctrlSpeedGain, "2");

            // With the phase ratio locked, film scales with diameter: 0.25 × 100/250 = 0.1.
            Assert.Equal(0.1, t.FilmThickness, 9);
            // Doubling the speed halves the holdup and total run time, and the stored flow must
            // match FlowEngine for the translated column.
            Close(o.Holdup / 2, t.Holdup);
            Close(FlowEngine.ColumnFlow(t.InletPressure, t.OutletPressureGauge, t.Column), t.Flow);
            // Expected ramp rates are 20 and 40, with holds of 0 and 2.5.
            Assert.Equal(new[] { 20.0, 40.0 }, t.TemperatureProgram.Ramps.Select(r => r.Rate));
            Assert.Equal(new[] { 0.0, 2.5 }, t.TemperatureProgram.Ramps.Select(r => r.HoldTime));
            Close(o.TotalRunTime / 2, t.TotalRunTime);
            // While locked, the film slider is disabled and its box is read-only.
            Assert.True(ui.ctrlFT.bar.Enabled == false && ((TextBox)ui.ctrlFT.box).ReadOnly);
            string[] lines = UI.Find<TextBox>(mt, "txtComparison").Lines;
            // A leading star marks a line that differs, and the phase ratio line, kept by the
            // lock, starts unmarked.
            Assert.StartsWith("* Film thickness: 0.25 µm | 0.1 µm", lines[2]);
            Assert.StartsWith("  Phase ratio", lines[3]);

            var originalUI = UI.Find<MethodTranslator.ModelUI>(mt, "originalUI");
            // A zero original diameter followed by 250 leaves the translated film at 0.1.
            UI.Commit(originalUI.ctrlDiam.box, "0");
            UI.Commit(originalUI.ctrlDiam.box, "250");
            Assert.Equal(0.1, t.FilmThickness, 9);

            // 150 kPa on the original inlet becomes 1.5e6 raw, and the translation still keeps
            // half the holdup.
            UI.Commit(originalUI.ctrlPin.box, "150");
            Close(o.Holdup / 2, t.Holdup);
            Assert.Equal(1.5e6, o.InletPressure, 3);

            // A non-numeric length is refused, and the box shows 15 again.
            UI.Commit(ui.ctrlLength.box, "abc");
            Assert.Equal("15", ui.ctrlLength.box.Text);
        }
    }

    /// <summary>
    /// A 30 by 250 column with 0.25 film and helium, outlet at PNTP absolute and inlet 1e6, already
    /// solved.
    /// </summary>
    static Model NewModel()
    {
        var m = new Model { TemperatureProgram = new RampProgram { InitialValue = 40 } };
        m.Length = 30; m.Diameter = 250; m.FilmThickness = 0.25; m.Gas = GasType.Helium;
        m.OutletPressureAbs = FlowEngine.PNTP;
        m.InletPressure = 1e6;
        m.Recalculate();
        return m;
    }

    [Fact]
    public void RecalculateHoldsTheQuantityItWasGiven()
    {
        Model m = NewModel();
        double flow = m.Flow, pin = m.InletPressure, velocity = m.VelocityAvg;
        Close(FlowEngine.HoldupTime(velocity, 30), m.Holdup);

        // With the flag set, the flow is held and the longer column gets a higher inlet pressure
        // to carry it.
        m.FlowIsPrecalculated = true;
        m.Length = 60;
        m.Recalculate();
        Assert.Equal(flow, m.Flow);
        Close(FlowEngine.ColumnPressure(flow, 0, m.Column), m.InletPressure);

        // With the flag cleared, the pressure is held instead, and halving the length back to 30
        // doubles the flow.
        m.FlowIsPrecalculated = false;
        m.Length = 30;
        m.Recalculate();
        Close(2 * flow, m.Flow);
        m.InletPressure = pin;
        m.Recalculate();

        // A set velocity is held and the pressure is solved to give it. A set flow then returns
        // the pressure to pin.
        m.VelocityAvg = 2 * velocity;
        m.Recalculate();
        Close(2 * velocity, FlowEngine.ColumnVelocity(m.InletPressure, 0, m.Column));
        m.Flow = flow;
        m.Recalculate();
        Close(pin, m.InletPressure);

        // Temperature writes through to the program's initial value, and with pressure held the
        // hotter column carries less flow.
        m.Temperature = 200;
        m.Recalculate();
        Assert.Equal(200, m.TemperatureProgram.InitialValue);
        Assert.Equal(pin, m.InletPressure, 3);
        Assert.True(m.Flow < flow);

        // A set holdup of 1 is met by solving the velocity.
        m.Holdup = 1;
        m.Recalculate();
        Close(1, FlowEngine.HoldupTime(m.VelocityAvg, 30));
    }

    [Fact]
    public unsafe void FlowEngineInversesAgreeWithEachOtherAndTheLibrary()
    {
        var c = new FlowEngine.COPP { L = 30, D = 250, t = 0.25, T = 40, gas = GasType.Helium };
        double flow = FlowEngine.ColumnFlow(1e6, 0, c), u = FlowEngine.ColumnVelocity(1e6, 0, c);
        // Each inverse must give back what it started from: the 1e6 inlet from flow or velocity,
        // the film from the phase ratio, and the flow and inlet from the holdup.
        Close(1e6, FlowEngine.ColumnPressure(flow, 0, c));
        Close(1e6, FlowEngine.PressureFromVelocity(u, 0, 40, 30, 250, 0.25, GasType.Helium));
        Assert.Equal(0.25, FlowEngine.FilmGivenPhase_Ratio(250, FlowEngine.Phase_Ratio(c)), 12);
        double[] pressures, holdups;
        Close(flow, FlowEngine.CompoundColumnHoldup(FlowEngine.HoldupTime(u, 30), 0, GasType.Helium, new[] { c }, out pressures, out holdups));
        Close(1e6, pressures[0]);

        // The module takes the squared absolute inlet, (1e6 + PNTP)², and the same column in
        // centimetres: radius 0.0125 − 0.000025, length 3000.
        double pin2 = Math.Pow(1e6 + FlowEngine.PNTP, 2), r = 0.0125 - 0.000025;
        double resistance = Module.Nu(313.15, GAS_TYPE.Helium) * 313.15 * 3000 / Math.Pow(r, 4);
        Assert.Equal(u, Module.ColumnLinearVelocity(&pin2, flow, 313.15, 0, resistance, 0, Math.PI * r * r), 6);

        // A gauge outlet of −PNTP gives more flow and a higher but finite velocity, and the
        // velocity inverse still returns 1e6.
        double vacuum = -FlowEngine.PNTP;
        Assert.True(FlowEngine.ColumnFlow(1e6, vacuum, c) > flow);
        double uVacuum = FlowEngine.ColumnVelocity(1e6, vacuum, c);
        Assert.True(uVacuum > u && !double.IsInfinity(uVacuum));
        Close(1e6, FlowEngine.PressureFromVelocity(uVacuum, vacuum, 40, 30, 250, 0.25, GasType.Helium));
    }

    [Fact]
    public void RunTimeStopsAtAZeroRateAndComparisonListsSplitOnlyInSplitMode()
    {
        var program = new RampProgram { InitialValue = 50, InitialTime = 1 };
        program.Ramps.Add(new AqmRampLine { Rate = 10, FinalValue = 100, HoldTime = 2 });
        program.Ramps.Add(new AqmRampLine { Rate = 0, FinalValue = 300, HoldTime = 5 });
        // Initial time 1, plus (100 − 50)/10 = 5, plus hold 2 gives 8, and the zero-rate line adds
        // nothing.
        Assert.Equal(8, program.TotalRampTime());

        using (var mt = new MethodTranslator())
        {
            var original = UI.Find<MethodTranslator.ModelUI>(mt, "originalUI");
            var translated = UI.Find<MethodTranslator.ModelUI>(mt, "translatedUI");
            // Split mode adds the split vent flow text and two more flags than splitless, and a
            // fresh pair sets no flag.
            original.Compare(translated, Mode.Split, out string split, out bool[] same);
            original.Compare(translated, Mode.Splitless, out string splitless, out bool[] flags);
            Assert.Contains("Split vent flow", split);
            Assert.DoesNotContain("Split", splitless);
            Assert.Equal(flags.Length + 2, same.Length);
            Assert.DoesNotContain(true, same);

            UI.Commit(translated.ctrlDiam.box, "320");
            original.Compare(translated, Mode.Splitless, out splitless, out flags);
            // After the translated diameter becomes 320, flag 1 is set while flags 0 and 4 stay
            // clear.
            Assert.True(flags[1] && !flags[0] && !flags[4]);
        }
    }
}

/*
 * Drives three calculator forms through their private controls, typing text and committing it as
 * focus loss would, then checks the shown results against values worked out from the flow library
 * or by hand. The UI helper reads private fields by reflection and raises the validated step that
 * makes a form parse and recalculate. Each test sets the shared static Notifier units to kPa
 * first, because pressure text is read and written in those units. Parallel runs are off so no two
 * tests change those units or touch forms at once.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Agilent.Analytical.Aqm.FlowCalculations;
using Agilent.Analytical.UIShared;
using GC_Calculator_Tools;
using Xunit;

// The calculators share their pressure units through a static Notifier, and forms are not thread-safe.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Reaches a control's private parts, and commits a box's text as leaving the box does.</summary>
static class UI
{
    /// <summary>
    /// GetField on the runtime type with these flags only finds private instance fields declared by
    /// that type itself. An unknown name yields null, and GetValue then throws.
    /// </summary>
    internal static T Find<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

    internal static void Commit(Control box, string text)
    {
        box.Text = text;
        // Setting Text alone does not run the forms' commit logic. Invoking the protected
        // OnValidated raises Validated, so the form parses the text, recalculates and may rewrite
        // the box.
        typeof(Control).GetMethod("OnValidated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
    }
}

public class CalculatorTests
{
    [Fact]
    public void PressureFlowCalcLinksPressureFlowVelocityAndHoldup()
    {
        Notifier.CurrentUnits = Units.EPressureUnits.kPa;
        using (var calc = new PressureFlowCalc())
        {
            calc.PressureUnits = Units.EPressureUnits.kPa;
            UI.Commit(UI.Find<TextBox>(calc, "txtTemperature"), "40");
            // In kPa, 100 becomes 1e6 raw (100 × 1e4), the inlet value the column model below is
            // solved at with a gauge outlet of 0.
            UI.Commit(UI.Find<TextBox>(calc, "txtPressure"), "100");
            // The column the calculator is expected to hold: length 30, diameter 250, film 0.25,
            // temperature 40, helium.
            var column = new FlowEngine.COPP { L = 30, D = 250, t = 0.25, T = 40, gas = GasType.Helium };
            double flow = FlowEngine.ColumnFlow(1e6, 0, column), velocity = FlowEngine.ColumnVelocity(1e6, 0, column);
            Assert.Equal(flow.ToString("0.###"), UI.Find<TextBox>(calc, "txtFlow").Text);
            Assert.Equal(velocity.ToString("0.##"), UI.Find<TextBox>(calc, "txtVelocity").Text);
            Assert.Equal(FlowEngine.HoldupTime(velocity, 30).ToString("0.###"), UI.Find<TextBox>(calc, "txtHoldup").Text);

            // Editing the pressure to 50 and then committing the flow found at 100 makes the form
            // solve pressure from flow, which brings the box back to 100.00 (F2 in kPa).
            UI.Commit(UI.Find<TextBox>(calc, "txtPressure"), "50");
            UI.Commit(UI.Find<TextBox>(calc, "txtFlow"), flow.ToString("R"));
            Assert.Equal("100.00", UI.Find<TextBox>(calc, "txtPressure").Text);
            // An empty flow is refused, and the flow is shown again from the current pressure.
            UI.Commit(UI.Find<TextBox>(calc, "txtFlow"), "");
            Assert.Equal(flow.ToString("0.###"), UI.Find<TextBox>(calc, "txtFlow").Text);

            UI.Find<ComboBox>(calc, "cbUnits").SelectedItem = Units.EPressureUnits.psi;
            // 1e6 raw divided by the psi factor is about 14.504, shown with two decimals.
            Assert.Equal("14.50", UI.Find<TextBox>(calc, "txtPressure").Text);
            UI.Find<ComboBox>(calc, "cbOutlet").SelectedIndex = 0;
            // Choosing the first outlet entry makes the same inlet pressure drive more flow than
            // against a gauge outlet of 0.
            Assert.True(double.Parse(UI.Find<TextBox>(calc, "txtFlow").Text) > flow);
        }
        // Reset after the form is disposed so the shared units are kPa again for later tests.
        Notifier.CurrentUnits = Units.EPressureUnits.kPa;
    }

    [Fact]
    public void VaporCalcGivesTheVapourVolumeOfTheChosenSolvent()
    {
        Notifier.CurrentUnits = Units.EPressureUnits.kPa;
        using (var calc = new VaporCalc())
        {
            var solvent = UI.Find<ComboBox>(calc, "cbSolvent");
            solvent.SelectedItem = "Methanol";
            UI.Commit(UI.Find<TextBox>(calc, "txtVolume"), "1");
            UI.Commit(UI.Find<TextBox>(calc, "txtTemperature"), "250");
            UI.Commit(UI.Find<TextBox>(calc, "txtPressure"), "100");
            // Traced: 1 × 1e-3 × 0.792 / 32.04 (methanol's figures), times 83.145 × 523.15 (250 +
            // 273.15), over 2.01325 (100 kPa gauge plus 101.325, divided by 100), times 1000, is
            // about 533.
            Assert.Equal(1e-3 * 0.792 / 32.04 * 83.145 * 523.15 / 2.01325 * 1000, calc.VaporVolume, 6);
            Assert.InRange(calc.VaporVolume, 530, 536);

            // Text that is not a number is refused, and the last good value, 250, comes back.
            UI.Commit(UI.Find<TextBox>(calc, "txtTemperature"), "hot");
            Assert.Equal("250", UI.Find<TextBox>(calc, "txtTemperature").Text);
            double methanol = calc.VaporVolume;
            solvent.SelectedItem = "Water";
            // Changing only the solvent recalculates, and water's figures give a larger volume
            // than methanol's under the same conditions.
            Assert.True(calc.VaporVolume > methanol);
        }
    }
    [Fact]
    public void ColumnBusFlowsMatchPoiseuilleAndFlowFlowGivesThePressureBack()
    {
        Notifier.CurrentUnits = Units.EPressureUnits.kPa;
        // Column bus with the pneumatic calculation type left at its default.
        using (var calc = new FlowCalculator9K(null, default(AqmPneumaticCalculationType), null, null, AqmBusType.Column, (AqmGasType)2, null))
        {
            UI.Commit(UI.Find<TextBox>(calc, "txtTrapTemperature"), "40");
            UI.Commit(UI.Find<TextBox>(calc, "txtColumnTemperature"), "40");
            var results = UI.Find<Label[]>(calc, "lblResults");

            // 40 degrees in both temperature boxes is 313.15 K. pin is 1e6 raw above atm, which
            // shows as 100 later. Each resistance is length over radius to the fourth, scaled by
            // Nu(T)·T.
            double T = 313.15, nuT = Module.Nu(T, GAS_TYPE.Helium) * T, bore = 0.016 - 0.00005, K = 0.003466564946696891, pin = 2013250, atm = 1013250;
            double r1 = nuT * 79.3 / Math.Pow(0.0265, 4), r3 = nuT * 3000 / Math.Pow(bore, 4);
            // Flow is the squared-pressure drop times K over the summed trap and column
            // resistances.
            double flow = (pin * pin - atm * atm) * K / (r1 + r3);
            // Pressure after the trap as a ratio to atm, found by removing the trap's share of the
            // squared drop.
            double ratio = Math.Sqrt(pin * pin - r1 * flow / K) / atm;
            // Velocity is the flow scaled from 298.15 K to T, over 60 × π × bore², times the
            // 1.5·(P²−1)/(P³−1) factor.
            double velocity = flow * (T / 298.15) / (60 * 3.14159 * bore * bore) * 1.5 * (ratio * ratio - 1) / (ratio * ratio * ratio - 1);
            Assert.Equal(flow.ToString("0.###"), results[2].Text);
            Assert.Equal(velocity.ToString("0.##"), results[8].Text);
            string junction = results[7].Text;

            UI.Find<ComboBox>(calc, "cbCalculation").SelectedItem = AqmPneumaticCalculationType.FlowFlow;
            // Given the flow just computed as a setpoint, flow-flow mode must solve back to an
            // inlet of 100.00 and the same value in label 7.
            UI.Commit(UI.Find<TextBox[]>(calc, "txtSetpoints")[1], flow.ToString("R"));
            Assert.Equal("100.00", results[0].Text);
            Assert.Equal(junction, results[7].Text);

            UI.Find<ComboBox>(calc, "cbCalculation").SelectedItem = AqmPneumaticCalculationType.InletSplitFlow;
            // This calculation type leaves every result label blank for this bus.
            Assert.All(results, label => Assert.Equal("", label.Text));

            UI.Find<ComboBox>(calc, "cbCalculation").SelectedItem = AqmPneumaticCalculationType.PressurePressure;
            UI.Commit(UI.Find<TextBox>(calc, "txtLength"), "60");
            // Doubling the column length at the same pressures lowers the flow.
            Assert.True(double.Parse(results[2].Text) < flow);

            // A non-numeric diameter is refused, and the box returns to 0.32.
            UI.Commit(UI.Find<TextBox>(calc, "txtDiameter"), "x");
            Assert.Equal("0.32", UI.Find<TextBox>(calc, "txtDiameter").Text);
            // A zero diameter is accepted as text but yields no flow or velocity, so both labels
            // are blanked.
            UI.Commit(UI.Find<TextBox>(calc, "txtDiameter"), "0");
            Assert.Equal("", results[8].Text);
            Assert.Equal("", results[2].Text);
        }
    }
}

using System;
using System.Reflection;
using System.Windows.Forms;
using Agilent.Analytical.UIShared;
using GC_Calculator_Tools;
using Xunit;

// The calculators share their pressure units through a static Notifier, and forms are not thread-safe.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CalculatorTests
{
    static T Find<T>(Control c, string name) => (T)c.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);

    static void Commit(Control box, string text)
    {
        box.Text = text;
        typeof(Control).GetMethod("OnValidated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
    }

    [Fact]
    public void PressureFlowCalcLinksPressureFlowVelocityAndHoldup()
    {
        Notifier.CurrentUnits = Units.EPressureUnits.kPa;
        using (var calc = new PressureFlowCalc())
        {
            calc.PressureUnits = Units.EPressureUnits.kPa;
            Commit(Find<TextBox>(calc, "txtTemperature"), "40");
            Commit(Find<TextBox>(calc, "txtPressure"), "100");
            var column = new FlowEngine.COPP { L = 30, D = 250, t = 0.25, T = 40, gas = GasType.Helium };
            double flow = FlowEngine.ColumnFlow(1e6, 0, column), velocity = FlowEngine.ColumnVelocity(1e6, 0, column);
            Assert.Equal(flow.ToString("0.###"), Find<TextBox>(calc, "txtFlow").Text);
            Assert.Equal(velocity.ToString("0.##"), Find<TextBox>(calc, "txtVelocity").Text);
            Assert.Equal(FlowEngine.HoldupTime(velocity, 30).ToString("0.###"), Find<TextBox>(calc, "txtHoldup").Text);

            Commit(Find<TextBox>(calc, "txtPressure"), "50");
            Commit(Find<TextBox>(calc, "txtFlow"), flow.ToString("R"));
            Assert.Equal("100.00", Find<TextBox>(calc, "txtPressure").Text);
            Commit(Find<TextBox>(calc, "txtFlow"), "");
            Assert.Equal(flow.ToString("0.###"), Find<TextBox>(calc, "txtFlow").Text);

            Find<ComboBox>(calc, "cbUnits").SelectedItem = Units.EPressureUnits.psi;
            Assert.Equal("14.50", Find<TextBox>(calc, "txtPressure").Text);
            Find<ComboBox>(calc, "cbOutlet").SelectedIndex = 0;
            Assert.True(double.Parse(Find<TextBox>(calc, "txtFlow").Text) > flow);
        }
        Notifier.CurrentUnits = Units.EPressureUnits.kPa;
    }

    [Fact]
    public void VaporCalcGivesTheVapourVolumeOfTheChosenSolvent()
    {
        Notifier.CurrentUnits = Units.EPressureUnits.kPa;
        using (var calc = new VaporCalc())
        {
            var solvent = Find<ComboBox>(calc, "cbSolvent");
            solvent.SelectedItem = "Methanol";
            Commit(Find<TextBox>(calc, "txtVolume"), "1");
            Commit(Find<TextBox>(calc, "txtTemperature"), "250");
            Commit(Find<TextBox>(calc, "txtPressure"), "100");
            Assert.Equal(1e-3 * 0.792 / 32.04 * 83.145 * 523.15 / 2.01325 * 1000, calc.VaporVolume, 6);
            Assert.InRange(calc.VaporVolume, 530, 536);

            Commit(Find<TextBox>(calc, "txtTemperature"), "hot");
            Assert.Equal("250", Find<TextBox>(calc, "txtTemperature").Text);
            double methanol = calc.VaporVolume;
            solvent.SelectedItem = "Water";
            Assert.True(calc.VaporVolume > methanol);
        }
    }
}

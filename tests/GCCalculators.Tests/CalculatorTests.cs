using System;
using System.Reflection;
using System.Windows.Forms;
using Agilent.Analytical.Aqm.FlowCalculations;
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

public class FlowCalculator9KTests
{
    static T Find<T>(Control c, string name) => (T)c.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);

    static void Commit(Control box, string text)
    {
        box.Text = text;
        typeof(Control).GetMethod("OnValidated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
    }

    [Fact]
    public void ColumnBusFlowsMatchPoiseuilleAndFlowFlowGivesThePressureBack()
    {
        Notifier.CurrentUnits = Units.EPressureUnits.kPa;
        using (var calc = new FlowCalculator9K(null, default(AqmPneumaticCalculationType), null, null, AqmBusType.Column, (AqmGasType)2, null))
        {
            Commit(Find<TextBox>(calc, "txtTrapTemperature"), "40");
            Commit(Find<TextBox>(calc, "txtColumnTemperature"), "40");
            var results = Find<Label[]>(calc, "lblResults");

            double T = 313.15, nuT = Module.Nu(T, GAS_TYPE.Helium) * T, bore = 0.016 - 0.00005, K = 0.003466564946696891, pin = 2013250, atm = 1013250;
            double r1 = nuT * 79.3 / Math.Pow(0.0265, 4), r3 = nuT * 3000 / Math.Pow(bore, 4);
            double flow = (pin * pin - atm * atm) * K / (r1 + r3);
            double ratio = Math.Sqrt(pin * pin - r1 * flow / K) / atm;
            double velocity = flow * (T / 298.15) / (60 * 3.14159 * bore * bore) * 1.5 * (ratio * ratio - 1) / (ratio * ratio * ratio - 1);
            Assert.Equal(flow.ToString("0.###"), results[2].Text);
            Assert.Equal(velocity.ToString("0.##"), results[8].Text);

            Find<ComboBox>(calc, "cbCalculation").SelectedItem = AqmPneumaticCalculationType.FlowFlow;
            Commit(Find<TextBox[]>(calc, "txtSetpoints")[1], flow.ToString("R"));
            Assert.Equal("100.00", results[0].Text);

            Find<ComboBox>(calc, "cbCalculation").SelectedItem = AqmPneumaticCalculationType.PressurePressure;
            Commit(Find<TextBox>(calc, "txtLength"), "60");
            Assert.True(double.Parse(results[2].Text) < flow);

            Commit(Find<TextBox>(calc, "txtDiameter"), "x");
            Assert.Equal("0.32", Find<TextBox>(calc, "txtDiameter").Text);
            Commit(Find<TextBox>(calc, "txtDiameter"), "0");
            Assert.Equal("", results[8].Text);
            Assert.Equal("", results[2].Text);
        }
    }
}

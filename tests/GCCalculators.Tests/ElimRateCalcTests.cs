/*
 * Checks the elimination-rate form against the formula worked by hand, its solvent table read from
 * the shipped data, pressure unit switching, and how non-finite results are shown. Controls are
 * found by name through the control tree rather than by field. Values go in through the form's
 * public properties, and setting them updates the labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Agilent.Analytical.UIShared;
using GC_Calculator_Tools;
using Xunit;

public class ElimRateCalcTests
{
    /// <summary>
    /// Searches all nested controls and takes the first match, so a missing name throws on the
    /// empty array.
    /// </summary>
    static T Find<T>(Control c, string name) where T : Control => (T)c.Controls.Find(name, true)[0];

    [Fact]
    public void MethanolRateAndValveTimesFollowTheFormula()
    {
        using (var calc = new ElimRateCalc())
        {
            Find<ComboBox>(calc, "cb_solvent").SelectedItem = "Methanol";
            calc.InletTemp = 25;
            calc.InletPressure = 150;
            calc.OutletPressure = 101.33m;
            calc.VentFlow = 100;
            calc.InjectedVolume = 50;

            Solvent s = calc.CurrentSolvent;
            // Saturation pressure at 298.15 K, the 25 set as inlet temperature, from the solvent's
            // A and B constants, times 0.001333.
            double psat = Math.Pow(10, s.B_constant - 0.05223 * s.A_constant / 298.15) * 0.001333;
            // The rate scales with the outlet-to-inlet ratio 101.33/150 and the vent flow of 100.
            double rate = s.MolWeight * psat / (s.Density * 83.12 * 298.15) * (101.33 / 150) * 100;
            // Valve time is 0.05 over the rate. The labels show the rate times 1000, the valve
            // time, and 90% of it, all with two decimals.
            double valve = 0.05 / rate;
            Assert.Equal((rate * 1000).ToString("F2"), Find<Label>(calc, "lbl_elimRate").Text);
            Assert.Equal(valve.ToString("F2"), Find<Label>(calc, "lbl_valveTime").Text);
            Assert.Equal((valve * 0.9).ToString("F2"), Find<Label>(calc, "lbl_sugValveTime").Text);
        }
    }

    [Fact]
    public void ShippedSolventTableIsReadSortedWithRealVapourPressures()
    {
        var list = (SortedList<string, Solvent>)typeof(ElimRateCalc)
            .GetMethod("ReadSolventDataToList", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        Assert.True(list.Count >= 8);
        Func<Solvent, double, double> mmHg = (s, t) => Math.Pow(10, s.B_constant - 0.05223 * s.A_constant / t);
        // Water's constants must give 760 mmHg at 373.15 K and 23.8 at 298.15 K.
        Assert.Equal(760, mmHg(list["Water"], 373.15), 0);
        Assert.Equal(23.8, mmHg(list["Water"], 298.15), 1);
        Assert.Equal(32.04, list["Methanol"].MolWeight);
        using (var calc = new ElimRateCalc())
        {
            var box = Find<ComboBox>(calc, "cb_solvent");
            // The combo lists the names in the list's sorted key order and starts on the first.
            Assert.Equal(list.Keys, box.Items.Cast<string>());
            Assert.Equal(0, box.SelectedIndex);
        }
    }

    [Fact]
    public void UnitChangesConvertBothPressuresAndWrapTheIndex()
    {
        using (var calc = new ElimRateCalc())
        {
            string rate = Find<Label>(calc, "lbl_elimRate").Text;
            // Indexes outside 0–2 wrap: 4 lands on 1 (psi) and −5 on 2 (bar). The default 101.33
            // kPa reads 14.6967 psi and 1.0133 bar, then 101.33 again in kPa.
            calc.CurrentUnits = 4;
            Assert.Equal(1, calc.CurrentUnits);
            Assert.Equal(14.6967, (double)calc.InletPressure, 4);
            calc.CurrentUnits = -5;
            Assert.Equal(2, calc.CurrentUnits);
            Assert.Equal(1.0133, (double)calc.OutletPressure, 4);
            calc.CurrentUnits = 0;
            Assert.Equal(101.33, (double)calc.InletPressure, 6);

            // Switching PressureUnits to psi also resets the inlet spinner: maximum 150, three
            // decimals, step 0.001, value 14.697.
            calc.PressureUnits = Units.EPressureUnits.psi;
            var inlet = Find<NumericUpDown>(calc, "ud_InletPressure");
            Assert.Equal(150m, inlet.Maximum);
            Assert.Equal(3, inlet.DecimalPlaces);
            Assert.Equal(0.001m, inlet.Increment);
            Assert.Equal(14.697, (double)inlet.Value, 3);
            // The rate label is unchanged because only the display unit moved, not the pressures.
            Assert.Equal(rate, Find<Label>(calc, "lbl_elimRate").Text);
        }
    }

    [Fact]
    public void InfiniteOrNaNResultsShowZero()
    {
        using (var calc = new ElimRateCalc())
        {
            // A zero vent flow makes the valve time non-finite, and its label shows "0".
            calc.VentFlow = 0;
            Assert.Equal("0", Find<Label>(calc, "lbl_valveTime").Text);
            // Non-finite values set directly also show "0", in their own label and in the
            // suggested time derived from the valve time.
            calc.EliminationRate = double.PositiveInfinity;
            calc.ValveTime = double.NaN;
            Assert.Equal("0", Find<Label>(calc, "lbl_elimRate").Text);
            Assert.Equal("0", Find<Label>(calc, "lbl_sugValveTime").Text);
        }
    }
}

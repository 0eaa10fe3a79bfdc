using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Analytical.UIShared;

namespace GC_Calculator_Tools
{
    partial class MethodTranslator
    {
        private System.ComponentModel.IContainer components = null;
        private ModelUI originalUI;
        private ModelUI translatedUI;
        private CheckBox chkPhaseLock;
        private ComboBox cbMode;
        private TextBox txtSplitRatio;
        private TextBox txtComparison;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.chkPhaseLock = new CheckBox { Text = "Lock the translated phase ratio to the original's", Location = new Point(8, 10), Size = new Size(300, 22) };
            this.cbMode = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(330, 10), Size = new Size(90, 21) };
            this.cbMode.Items.AddRange(new object[] { Mode.Split, Mode.Splitless });
            this.cbMode.SelectedIndex = 0;
            this.txtSplitRatio = new TextBox { Text = "50", Location = new Point(520, 10), Size = new Size(60, 20) };
            this.txtComparison = new TextBox { Multiline = true, ReadOnly = true, WordWrap = false, ScrollBars = ScrollBars.Both, Location = new Point(704, 44), Size = new Size(300, 560) };
            this.originalUI = BuildSide("Original", 8, false);
            this.translatedUI = BuildSide("Translated", 356, true);
            this.Controls.AddRange(new Control[] { chkPhaseLock, cbMode, new Label { Text = "Split ratio", Location = new Point(440, 13), Size = new Size(76, 18) }, txtSplitRatio,
                new Label { Text = "Comparison (* differs)", Location = new Point(704, 13), Size = new Size(200, 18) }, txtComparison });
            this.Name = "MethodTranslator";
            this.Size = new Size(1012, 612);
            this.ResumeLayout(false);
        }

        /// <summary>One side: ten box-and-bar combos, gas, outlet, (speed gain,) run time and program.</summary>
        private ModelUI BuildSide(string title, int x, bool translatedSide)
        {
            GroupBox group = new GroupBox { Text = title, Location = new Point(x, 40), Size = new Size(340, 564) };
            this.Controls.Add(group);
            int row = 0;
            Func<string, Control, Control> add = (text, control) =>
            {
                group.Controls.Add(new Label { Text = text, Location = new Point(8, 22 + row * 26), Size = new Size(150, 18) });
                control.Location = new Point(160, 19 + row++ * 26);
                group.Controls.Add(control);
                return control;
            };
            // The bar holds the value times scale; pressures go through the shared units. A value that
            // is not a number leaves the bar where it is.
            Func<string, double, int, bool, ControlCombo> combo = (text, scale, maximum, pressure) =>
            {
                TrackBar bar = new TrackBar { AutoSize = false, TickStyle = TickStyle.None, Maximum = maximum, Size = new Size(110, 22), Location = new Point(226, 19 + row * 26) };
                group.Controls.Add(bar);
                Control box = add(text, new TextBox { Size = new Size(64, 20) });
                return new ControlCombo(box, bar,
                    (b, t) =>
                    {
                        b.Text = pressure ? Units.RawToFormat(t.Value / scale, UnitsTypes.Pressure, false) : (t.Value / scale).ToString("0.###");
                        // Moving the focus through the box makes it validate, which commits the value.
                        b.Focus();
                        t.Focus();
                    },
                    (b, t) =>
                    {
                        double value;
                        if ((pressure ? Units.FormatToRaw(b.Text, UnitsTypes.Pressure, out value) : double.TryParse(b.Text, out value)) && !double.IsNaN(value))
                            t.Value = (int)Math.Max(t.Minimum, Math.Min(t.Maximum, Math.Round(value * scale)));
                    });
            };
            string pressureUnits = " (" + Notifier.CurrentUnits;
            ModelUI ui = new ModelUI
            {
                ctrlLength = combo("Length (m)", 10, 1000, false),
                ctrlDiam = combo("Diameter (µm)", 1, 600, false),
                ctrlFT = combo("Film thickness (µm)", 100, 500, false),
                ctrlPhase = combo("Phase ratio", 1, 2000, false),
                ctrlPin = combo("Inlet pressure" + pressureUnits + ", gauge)", 1e-4, 1000, true),
                ctrlFlow = combo("Flow (mL/min)", 10, 1000, false),
                ctrlVelocityAvg = combo("Avg. velocity (cm/s)", 1, 300, false),
                ctrlPout = combo("Outlet pressure" + pressureUnits + ", abs.)", 1, 1000, true),
                ctrlVelocityOut = combo("Outlet velocity (cm/s)", 1, 1000, false),
                ctrlHoldup = combo("Hold-up time (min)", 100, 3000, false),
            };
            ComboBox gas = (ComboBox)add("Carrier gas", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Size = new Size(110, 21) });
            gas.Items.AddRange(new object[] { GasType.Nitrogen, GasType.Hydrogen, GasType.Helium, GasType.ArgonMethane, GasType.Argon });
            ui.ctrlGas = gas;
            ComboBox outlet = (ComboBox)add("Outlet", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Size = new Size(110, 21) });
            outlet.Items.AddRange(new object[] { new PoutFixedComboBoxItem(PoutFixedType.Vacuum, "Vacuum"), new PoutFixedComboBoxItem(PoutFixedType.One, "1 atm"), new PoutFixedComboBoxItem(PoutFixedType.Other, "Other") });
            ui.ctrlPoutFixed = outlet;
            ui.ctrlSpeedGain = translatedSide ? add("Speed gain", new TextBox { Size = new Size(64, 20) }) : new TextBox();
            ui.ctrlTotalRunTime = add("Total run time (min)", new TextBox { ReadOnly = true, Size = new Size(64, 20) });
            DataGridView grid = new DataGridView { Location = new Point(8, 22 + row * 26), Size = new Size(324, 540 - row * 26), RowHeadersVisible = false, ReadOnly = translatedSide, AllowUserToAddRows = !translatedSide };
            foreach (string[] column in new[] { new[] { "Rate (°C/min)", "0.##" }, new[] { "Temp. (°C)", "0.#" }, new[] { "Hold (min)", "0.##" } })
                grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = column[0], ValueType = typeof(double), Width = 100, DefaultCellStyle = { Format = column[1] } });
            grid.DataError += (sender, e) => e.Cancel = true;
            group.Controls.Add(grid);
            ui.dgvTemperatureProgram = grid;
            return ui;
        }
    }
}

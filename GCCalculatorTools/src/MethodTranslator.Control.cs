/*
 * Keeps two column models, the original and the translated, each shown by its own ModelUI. An edit
 * in either side's combo goes through ValidateMe into one model property, followed by Recalculate.
 * The original's ModelChanged handler sets the translated hold-up to the original's divided by
 * speedGain and recalculates it. The translated model's handler recomputes speedGain from the two
 * hold-ups, derives a scaled copy of the original oven program, refreshes the display and rebuilds
 * the side-by-side comparison. The constructor sets up both models first, connects the UIs and
 * handlers, and then runs OnOriginalChanged once to seed the translated side.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Agilent.Analytical.Aqm.FlowCalculations;
using Agilent.Analytical.UIShared;

namespace GC_Calculator_Tools
{
    /// <summary>
    /// Translates a GC method (the original) to another column or speed (the translated method):
    /// speed gain = original hold-up / translated hold-up, and the translated oven program is the
    /// original's run that much faster.
    /// </summary>
    public partial class MethodTranslator
    {
        internal readonly Model original = new Model { Tag = "Original" };
        internal readonly Model translated = new Model { Tag = "Translated" };
        /// <summary>
        /// Holds original hold-up divided by translated hold-up, so 1 means the same speed. It is
        /// reassigned only in OnTranslatedChanged.
        /// </summary>
        private double speedGain = 1;

        public MethodTranslator()
        {
            InitializeComponent();
            Lucid.SetControlFont(this);
            Lucid.SetBackground(this);

            // The default program is 50 °C held for 1 min, then 10 °C/min to 200 °C, then 20
            // °C/min to 300 °C with a 5 min hold. Both models start out sharing this one instance.
            RampProgram program = new RampProgram { InitialValue = 50, InitialTime = 1 };
            program.Ramps.Add(new AqmRampLine { Rate = 10, FinalValue = 200, HoldTime = 0 });
            program.Ramps.Add(new AqmRampLine { Rate = 20, FinalValue = 300, HoldTime = 5 });
            foreach (Model model in new[] { original, translated })
            {
                model.TemperatureProgram = program;
                model.Length = 30;
                model.Diameter = 250;
                model.FilmThickness = 0.25;
                model.Gas = GasType.Helium;
                // Outlet pressure is stored as absolute (one atmosphere); inlet pressure is stored
                // as raw gauge.
                model.OutletPressureAbs = FlowEngine.PNTP;
                model.InletPressure = 1e6;
                model.Recalculate();
            }
            // Only the original grid is filled here; the translated grid is filled by
            // OnTranslatedChanged.
            FillProgram(originalUI.dgvTemperatureProgram, program);
            foreach (ModelUI ui in new[] { originalUI, translatedUI })
            {
                ui.ctrlGas.SelectedItem = GasType.Helium;
                ui.ctrlPoutFixed.SelectedIndex = (int)PoutFixedType.One;
                ui.ReenableUI += OnReenableUI;
            }
            originalUI.ConnectModel(original, ValidateMe, GetRawValue);
            translatedUI.ConnectModel(translated, ValidateMe, GetRawValue);
            // The handlers are attached after the first Recalculate calls above, so the translated
            // side is seeded by the explicit OnOriginalChanged call below.
            original.ModelChanged += OnOriginalChanged;
            translated.ModelChanged += OnTranslatedChanged;
            translatedUI.ctrlSpeedGain.Validated += OnSpeedGainValidated;
            cbMode.SelectedIndexChanged += (sender, e) => UpdateSplit();
            txtSplitRatio.Validated += (sender, e) => UpdateSplit();
            chkPhaseLock.CheckedChanged += OnPhaseLockChanged;
            OnOriginalChanged(original, EventArgs.Empty);
        }

        internal Mode InletMode
        {
            get { return (Mode)cbMode.SelectedItem; }
        }

        private double GetRawValue(Control box)
        {
            double raw;
            // The parse result is ignored, so the caller gets whatever value FormatToRaw writes
            // out, even for unreadable text.
            Units.FormatToRaw(box.Text, UnitsTypes.Pressure, out raw);
            return raw;
        }

        /// <summary>
        /// Takes the value typed in the combo's box into the model, as the quantity the change type
        /// names, and recalculates. Text that is not a number is refused and the box shows the
        /// model's value again.
        /// </summary>
        internal void ValidateMe(object sender, Model model, ModelUI ui, Model.ChangeType change)
        {
            ControlCombo cc = (ControlCombo)sender;
            double value;
            // Only the pressures go through the shared units conversion; every other quantity is
            // parsed as a plain number.
            bool parsed = change == Model.ChangeType.Pin || change == Model.ChangeType.Pout
                ? Units.FormatToRaw(cc.box.Text, UnitsTypes.Pressure, out value)
                : double.TryParse(cc.box.Text, out value);
            if (!parsed)
            {
                // Refreshing every box from the model discards the bad text.
                ShowModel(model, ui);
                return;
            }
            switch (change)
            {
                case Model.ChangeType.Dimensions:
                    // Any dimension combo that is neither length nor diameter is treated as film
                    // thickness.
                    if (cc == ui.ctrlLength) model.Length = value;
                    else if (cc == ui.ctrlDiam) model.Diameter = value;
                    else model.FilmThickness = value;
                    // A locked translated column keeps the original's phase ratio.
                    if (model == translated && chkPhaseLock.Checked)
                        model.PhaseRatio = original.PhaseRatio;
                    break;
                case Model.ChangeType.Phase: model.PhaseRatio = value; break;
                case Model.ChangeType.Pin: model.InletPressure = value; break;
                case Model.ChangeType.Pout: model.OutletPressureAbs = value; break;
                case Model.ChangeType.Flow: model.Flow = value; break;
                case Model.ChangeType.VelocityAvg: model.VelocityAvg = value; break;
                case Model.ChangeType.Holdup: model.Holdup = value; break;
            }
            // Runs once after the single property above has been set.
            model.Recalculate();
        }

        private void OnOriginalChanged(object sender, EventArgs e)
        {
            ShowModel(original, originalUI);
            if (chkPhaseLock.Checked)
                translated.PhaseRatio = original.PhaseRatio;
            // Example: an original hold-up of 2 min with a speedGain of 2 gives a translated
            // hold-up of 1 min.
            translated.Holdup = original.Holdup / speedGain;
            translated.Recalculate();
        }

        private void OnTranslatedChanged(object sender, EventArgs e)
        {
            // Recomputed from the actual hold-ups, because the translated side can also change
            // directly. Example: 2.0 / 0.8 gives 2.5.
            speedGain = original.Holdup / translated.Holdup;
            RampProgram source = original.TemperatureProgram;
            // Example at speedGain 2: an initial time of 1 min becomes 0.5 min, a 10 °C/min ramp
            // becomes 20 °C/min and a 5 min hold becomes 2.5 min. Temperatures are kept unchanged.
            RampProgram program = new RampProgram { InitialValue = source.InitialValue, InitialTime = source.InitialTime / speedGain };
            foreach (AqmRampLine ramp in source.Ramps)
                program.Ramps.Add(new AqmRampLine { Rate = ramp.Rate * speedGain, FinalValue = ramp.FinalValue, HoldTime = ramp.HoldTime / speedGain });
            // Builds a new program each time, so the translated side stops sharing the original's
            // instance.
            translated.TemperatureProgram = program;
            FillProgram(translatedUI.dgvTemperatureProgram, program);
            translatedUI.ctrlSpeedGain.Text = speedGain.ToString("0.###");
            ShowModel(translated, translatedUI);
            UpdateSplit();
        }

        private void OnSpeedGainValidated(object sender, EventArgs e)
        {
            double gain;
            // The gain must parse and be above zero, which keeps the division from dividing by
            // zero or giving a negative hold-up. Otherwise the box shows the current speedGain
            // again.
            if (double.TryParse(translatedUI.ctrlSpeedGain.Text, out gain) && gain > 0)
            {
                translated.Holdup = original.Holdup / gain;
                translated.Recalculate();
            }
            else
            {
                translatedUI.ctrlSpeedGain.Text = speedGain.ToString("0.###");
            }
        }

        private void OnPhaseLockChanged(object sender, EventArgs e)
        {
            if (chkPhaseLock.Checked)
            {
                translatedUI.LockPhaseGroup();
                // Locking immediately copies the original's phase ratio into the translated model.
                translated.PhaseRatio = original.PhaseRatio;
                translated.Recalculate();
            }
            else
            {
                translatedUI.UnlockPhaseGroup();
            }
        }

        /// <summary>A click on a combo that was disabled gives the whole side back to the user.</summary>
        private void OnReenableUI(object sender, EventArgs e)
        {
            // Unchecking a checked box raises CheckedChanged, which runs the unlock branch of
            // OnPhaseLockChanged.
            chkPhaseLock.Checked = false;
            originalUI.UnlockPneumatics();
            translatedUI.UnlockPneumatics();
        }

        /// <summary>In split mode both methods keep the original's split ratio.</summary>
        private void UpdateSplit()
        {
            double ratio;
            // An unreadable ratio restores the text and leaves both models unchanged, but the
            // comparison below is still rebuilt.
            if (!double.TryParse(txtSplitRatio.Text, out ratio))
                txtSplitRatio.Text = original.SplitVentRatio.ToString("0.###");
            else
                foreach (Model model in new[] { original, translated })
                {
                    model.SplitVentRatio = ratio;
                    // Example: a ratio of 50 with a flow of 1.2 mL/min gives a split vent flow of
                    // 60 mL/min.
                    model.SplitVentFlow = ratio * model.Flow;
                }
            txtSplitRatio.Enabled = InletMode == Mode.Split;

            string comparison;
            bool[] differs;
            originalUI.Compare(translatedUI, InletMode, out comparison, out differs);
            // Splitting on '\n' gives one entry per compared line, because the comparison text has
            // no trailing newline.
            string[] lines = comparison.Split('\n');
            for (int i = 0; i < lines.Length; i++)
                lines[i] = (i < differs.Length && differs[i] ? "* " : "  ") + lines[i];
            txtComparison.Lines = lines;
        }

        private static void ShowModel(Model model, ModelUI ui)
        {
            ui.ctrlLength.box.Text = model.Length.ToString("0.###");
            ui.ctrlDiam.box.Text = model.Diameter.ToString("0.###");
            ui.ctrlFT.box.Text = model.FilmThickness.ToString("0.####");
            ui.ctrlPhase.box.Text = model.PhaseRatio.ToString("0.#");
            ui.ctrlPin.box.Text = Units.RawToFormat(model.InletPressure, UnitsTypes.Pressure, false);
            ui.ctrlFlow.box.Text = model.Flow.ToString("0.###");
            ui.ctrlVelocityAvg.box.Text = model.VelocityAvg.ToString("0.##");
            ui.ctrlPout.box.Text = Units.RawToFormat(model.OutletPressureAbs, UnitsTypes.Pressure, false);
            ui.ctrlVelocityOut.box.Text = model.VelocityOut.ToString("0.##");
            ui.ctrlHoldup.box.Text = model.Holdup.ToString("0.###");
            ui.ctrlTotalRunTime.Text = model.TotalRunTime.ToString("0.##");
            ui.RejiggerAll();
        }

        private static void FillProgram(DataGridView grid, RampProgram program)
        {
            grid.Rows.Clear();
            // Row 0 holds no rate, only the initial temperature and time, which is the layout
            // RampProgramFromDGV reads back.
            grid.Rows.Add(null, program.InitialValue, program.InitialTime);
            foreach (AqmRampLine ramp in program.Ramps)
                grid.Rows.Add(ramp.Rate, ramp.FinalValue, ramp.HoldTime);
        }

        internal partial class ModelUI
        {
            /// <summary>
            /// The first row holds the initial temperature and time; each later row with a rate is a
            /// ramp of rate, final temperature and hold.
            /// </summary>
            internal static RampProgram RampProgramFromDGV(DataGridView grid)
            {
                RampProgram program = new RampProgram();
                foreach (DataGridViewRow row in grid.Rows)
                {
                    // Skips the grid's blank entry row used for adding data.
                    if (row.IsNewRow)
                        continue;
                    double[] cells = row.Cells.Cast<DataGridViewCell>().Select(cell => Convert.ToDouble(cell.Value ?? 0.0)).ToArray();
                    // Row 0's rate cell is ignored. A later row with a zero or empty rate is
                    // dropped, not added as a ramp.
                    if (row.Index == 0)
                    {
                        program.InitialValue = cells[1];
                        program.InitialTime = cells[2];
                    }
                    else if (cells[0] != 0)
                    {
                        program.Ramps.Add(new AqmRampLine { Rate = cells[0], FinalValue = cells[1], HoldTime = cells[2] });
                    }
                }
                return program;
            }

            /// <summary>The connected method as label and value pairs, each value with its unit.</summary>
            private List<string[]> Lines(bool split)
            {
                Model m = _connectedModel;
                // Order matters: FormattedComparison pairs the two methods' lines by index.
                var lines = new List<string[]>
                {
                    new[] { "Length", m.Length.ToString("0.###") + " m" },
                    new[] { "Diameter", m.Diameter.ToString("0.###") + " µm" },
                    new[] { "Film thickness", m.FilmThickness.ToString("0.####") + " µm" },
                    new[] { "Phase ratio", m.PhaseRatio.ToString("0.#") },
                    new[] { "Carrier gas", m.Gas.ToString() },
                    new[] { "Inlet pressure (gauge)", Units.RawToFormat(m.InletPressure, UnitsTypes.Pressure, true) },
                    new[] { "Outlet pressure (abs.)", Units.RawToFormat(m.OutletPressureAbs, UnitsTypes.Pressure, true) },
                    new[] { "Flow", m.Flow.ToString("0.###") + " mL/min" },
                    new[] { "Average velocity", m.VelocityAvg.ToString("0.##") + " cm/s" },
                    new[] { "Outlet velocity", m.VelocityOut.ToString("0.##") + " cm/s" },
                    new[] { "Hold-up time", m.Holdup.ToString("0.###") + " min" },
                    new[] { "Initial", m.TemperatureProgram.InitialValue.ToString("0.#") + " °C, " + m.TemperatureProgram.InitialTime.ToString("0.##") + " min" },
                };
                // Adds one line per ramp, so the total run time line's index depends on how many
                // ramps there are.
                for (int i = 0; i < m.TemperatureProgram.Ramps.Count; i++)
                {
                    AqmRampLine ramp = m.TemperatureProgram.Ramps[i];
                    lines.Add(new[] { "Ramp " + (i + 1), ramp.Rate.ToString("0.##") + " °C/min to " + ramp.FinalValue.ToString("0.#") + " °C, " + ramp.HoldTime.ToString("0.##") + " min" });
                }
                lines.Add(new[] { "Total run time", m.TotalRunTime.ToString("0.##") + " min" });
                // The split lines come last, so the lines before them pair the same way in either
                // mode.
                if (split)
                {
                    lines.Add(new[] { "Split vent ratio", m.SplitVentRatio.ToString("0.#") });
                    lines.Add(new[] { "Split vent flow", m.SplitVentFlow.ToString("0.##") + " mL/min" });
                }
                return lines;
            }

            private static string ToFormattedText(ModelUI ui)
            {
                // Always leaves out the split lines.
                return string.Join("\n", ui.Lines(false).Select(line => line[0] + ": " + line[1]));
            }

            /// <summary>
            /// Both methods line by line (this one, then the other), with a flag per line saying
            /// whether the two differ; the split lines only in split mode.
            /// </summary>
            private string FormattedComparison(ModelUI other, Mode mode, out bool[] lineComparisons)
            {
                // Both sides are built with the same split flag.
                List<string[]> mine = Lines(mode == Mode.Split), theirs = other.Lines(mode == Mode.Split);
                StringBuilder text = new StringBuilder();
                // The flags follow this side's line count: a line missing on the other side
                // compares against "" and counts as different, and extra lines on the other side
                // are not shown.
                lineComparisons = new bool[mine.Count];
                for (int i = 0; i < mine.Count; i++)
                {
                    string their = i < theirs.Count ? theirs[i][1] : "";
                    lineComparisons[i] = mine[i][1] != their;
                    // A newline is written only between lines, so there is exactly one text line
                    // per flag.
                    text.Append(mine[i][0] + ": " + mine[i][1] + " | " + their + (i < mine.Count - 1 ? "\n" : ""));
                }
                return text.ToString();
            }
        }
    }
}

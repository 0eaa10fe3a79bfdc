/*
 * A single Model holds the column and its flow state, and the text boxes only display it. Each
 * validated edit, or a change of gas or outlet, runs Calculate, which parses the column inputs and
 * the edited quantity, writes them into the model, recalculates and rewrites every box through
 * ShowModel. An entry that does not parse is dropped by redisplaying the model. Pressures are
 * typed and shown in the units shared through Notifier.
 */
using System;
using System.Windows.Forms;
using Agilent.Analytical.UIShared;

namespace GC_Calculator_Tools
{
    /// <summary>
    /// Pressure and flow of one column: editing the inlet pressure, flow, average velocity or
    /// hold-up time computes the other three through the method translator's Model.
    /// </summary>
    public partial class PressureFlowCalc : UserControl
    {
        /// <summary>
        /// This holds the last accepted state, so refusing an entry only needs ShowModel to rewrite
        /// the boxes from it.
        /// </summary>
        private readonly MethodTranslator.Model model = new MethodTranslator.Model();

        public PressureFlowCalc()
        {
            InitializeComponent();
            Lucid.SetControlFont(this);
            Lucid.SetBackground(this);
            cbGas.Items.AddRange(new object[] { GasType.Nitrogen, GasType.Hydrogen, GasType.Helium, GasType.ArgonMethane, GasType.Argon });
            cbGas.SelectedItem = GasType.Helium;
            cbOutlet.Items.AddRange(new object[] { new PoutFixedComboBoxItem(PoutFixedType.Vacuum, "Vacuum"), new PoutFixedComboBoxItem(PoutFixedType.One, "1 atm") });
            cbOutlet.SelectedIndex = 1;
            cbUnits.Items.AddRange(new object[] { Units.EPressureUnits.kPa, Units.EPressureUnits.psi, Units.EPressureUnits.bar });
            cbUnits.SelectedItem = Notifier.CurrentUnits;
            // This seeds the inlet pressure. The Calculate call that follows has a null sender, so
            // it keeps this pressure and derives flow, velocity and hold-up from it.
            model.InletPressure = 1e6;
            Calculate(null, EventArgs.Empty);

            // Handlers are attached only after the defaults and the first Calculate, so filling
            // the combo boxes above does not trigger calculations on a half-built state.
            foreach (Control column in new Control[] { txtLength, txtDiameter, txtFilm, txtTemperature })
                column.Validated += Calculate;
            foreach (Control quantity in new Control[] { txtPressure, txtFlow, txtVelocity, txtHoldup })
                quantity.Validated += Calculate;
            cbGas.SelectedIndexChanged += Calculate;
            cbOutlet.SelectedIndexChanged += Calculate;
            // A change of units does not recalculate; the setter only redisplays the same model
            // values in the new units.
            cbUnits.SelectedIndexChanged += (sender, e) => PressureUnits = (Units.EPressureUnits)cbUnits.SelectedItem;
        }

        /// <summary>The units pressures are shown and typed in; they are the calculators' shared units.</summary>
        public Units.EPressureUnits PressureUnits
        {
            get { return Notifier.CurrentUnits; }
            set
            {
                Notifier.CurrentUnits = value;
                // When this is called from the combo box's own event, the selection already
                // matches. A ComboBox raises no SelectedIndexChanged for an unchanged index, so
                // the setter does not loop.
                cbUnits.SelectedItem = value;
                ShowModel();
            }
        }

        /// <summary>
        /// Sets the column, then the edited quantity (the inlet pressure when a column value
        /// changed), and recalculates. An entry that is not a number is refused.
        /// </summary>
        private void Calculate(object sender, EventArgs e)
        {
            double length, diameter, film, temperature, value = 0;
            bool pressure = sender == txtPressure;
            if (!double.TryParse(txtLength.Text, out length) || !double.TryParse(txtDiameter.Text, out diameter)
                || !double.TryParse(txtFilm.Text, out film) || !double.TryParse(txtTemperature.Text, out temperature)
                || (sender is TextBox && !(pressure ? Units.FormatToRaw(((Control)sender).Text, UnitsTypes.Pressure, out value) : double.TryParse(((Control)sender).Text, out value))))
            {
                ShowModel();
                return;
            }
            model.Length = length;
            // The diameter is typed in mm and kept ×1000 in the model, so 0.25 becomes 250,
            // matching the µm diameter of the method translator.
            model.Diameter = diameter * 1000;
            model.FilmThickness = film;
            model.Temperature = temperature;
            model.Gas = (GasType)cbGas.SelectedItem;
            model.OutletPressureAbs = ((PoutFixedComboBoxItem)cbOutlet.SelectedItem).Item == PoutFixedType.Vacuum ? 0 : FlowEngine.PNTP;
            if (pressure) model.InletPressure = value;
            else if (sender == txtFlow) model.Flow = value;
            else if (sender == txtVelocity) model.VelocityAvg = value;
            else if (sender == txtHoldup) model.Holdup = value;
            else model.InletPressure = model.InletPressure;
            model.Recalculate();
            ShowModel();
        }

        private void ShowModel()
        {
            txtLength.Text = model.Length.ToString("0.###");
            txtDiameter.Text = (model.Diameter / 1000).ToString("0.####");
            txtFilm.Text = model.FilmThickness.ToString("0.###");
            txtTemperature.Text = model.Temperature.ToString("0.#");
            lblPressure.Text = "Inlet pressure (" + PressureUnits + ", gauge)";
            txtPressure.Text = Units.RawToFormat(model.InletPressure, UnitsTypes.Pressure, false);
            txtFlow.Text = model.Flow.ToString("0.###");
            txtVelocity.Text = model.VelocityAvg.ToString("0.##");
            txtHoldup.Text = model.Holdup.ToString("0.###");
        }
    }
}

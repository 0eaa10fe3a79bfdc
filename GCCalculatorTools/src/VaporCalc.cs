using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.Analytical.UIShared;

namespace GC_Calculator_Tools
{
    /// <summary>
    /// The volume of vapour an injected liquid makes in the inlet: moles = volume × density ÷ molar
    /// mass, vapour volume = moles × R × T ÷ absolute pressure.
    /// </summary>
    public partial class VaporCalc : UserControl
    {
        /// <summary>The gas constant in cm³·bar/(mol·K).</summary>
        private const double GasConstant = 83.145;

        private readonly SortedList<string, Solvent> solvents = ElimRateCalc.ReadSolventDataToList();
        private double vaporVolume;

        public VaporCalc()
        {
            InitializeComponent();
            Lucid.SetControlFont(this);
            Lucid.SetBackground(this);
            lblPressure.Text = "Inlet pressure (" + Notifier.CurrentUnits + ", gauge)";
            txtPressure.Text = Units.RawToFormat(1e6, UnitsTypes.Pressure, false);
            foreach (string name in solvents.Keys)
                cbSolvent.Items.Add(name);
            cbSolvent.SelectedIndex = 0;
            Calculate(null, EventArgs.Empty);
            cbSolvent.SelectedIndexChanged += Calculate;
            txtVolume.Validated += Calculate;
            txtTemperature.Validated += Calculate;
            txtPressure.Validated += Calculate;
        }

        /// <summary>The vapour volume in µL.</summary>
        public double VaporVolume
        {
            get { return vaporVolume; }
        }

        /// <summary>An entry that is not a number is refused: the last inputs and result stay.</summary>
        private void Calculate(object sender, EventArgs e)
        {
            double volume, temperature, pressure;
            if (double.TryParse(txtVolume.Text, out volume) && double.TryParse(txtTemperature.Text, out temperature)
                && Units.FormatToRaw(txtPressure.Text, UnitsTypes.Pressure, out pressure))
            {
                Solvent solvent = solvents[(string)cbSolvent.SelectedItem];
                double moles = volume / 1000 * solvent.Density / solvent.MolWeight;
                vaporVolume = moles * GasConstant * (temperature + FlowEngine.TK) / ((pressure + FlowEngine.PNTP) / 1e6) * 1000;
                lastInputs = new[] { txtVolume.Text, txtTemperature.Text, txtPressure.Text };
                lblVaporVolume.Text = vaporVolume.ToString("0.#");
            }
            else
            {
                txtVolume.Text = lastInputs[0];
                txtTemperature.Text = lastInputs[1];
                txtPressure.Text = lastInputs[2];
            }
        }

        private string[] lastInputs;
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace GC_Calculator_Tools
{
    partial class PressureFlowCalc
    {
        private System.ComponentModel.IContainer components = null;
        private TextBox txtLength, txtDiameter, txtFilm, txtTemperature, txtPressure, txtFlow, txtVelocity, txtHoldup;
        private ComboBox cbGas, cbOutlet, cbUnits;
        private Label lblPressure;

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
            this.txtLength = new TextBox { Text = "30" };
            this.txtDiameter = new TextBox { Text = "0.25" };
            this.txtFilm = new TextBox { Text = "0.25" };
            this.cbGas = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            this.txtTemperature = new TextBox { Text = "40" };
            this.cbOutlet = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            this.cbUnits = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            this.txtPressure = new TextBox();
            this.txtFlow = new TextBox();
            this.txtVelocity = new TextBox();
            this.txtHoldup = new TextBox();
            this.lblPressure = new Label();
            Control[] inputs = { txtLength, txtDiameter, txtFilm, cbGas, txtTemperature, cbOutlet, cbUnits, txtPressure, txtFlow, txtVelocity, txtHoldup };
            Label[] labels =
            {
                new Label { Text = "Column length (m)" }, new Label { Text = "Internal diameter (mm)" }, new Label { Text = "Film thickness (µm)" },
                new Label { Text = "Carrier gas" }, new Label { Text = "Oven temperature (°C)" }, new Label { Text = "Outlet" },
                new Label { Text = "Pressure units" }, lblPressure, new Label { Text = "Column flow (mL/min)" },
                new Label { Text = "Average velocity (cm/s)" }, new Label { Text = "Hold-up time (min)" },
            };
            for (int i = 0; i < inputs.Length; i++)
            {
                // Column and conditions above, the four linked quantities below a gap.
                int y = 12 + i * 28 + (i >= 7 ? 12 : 0);
                labels[i].Location = new Point(12, y + 3);
                labels[i].Size = new Size(180, 18);
                inputs[i].Location = new Point(196, y);
                inputs[i].Size = new Size(100, 21);
                inputs[i].TabIndex = i;
                this.Controls.Add(labels[i]);
                this.Controls.Add(inputs[i]);
            }
            this.Name = "PressureFlowCalc";
            this.Size = new Size(310, 336);
            this.ResumeLayout(false);
        }
    }
}

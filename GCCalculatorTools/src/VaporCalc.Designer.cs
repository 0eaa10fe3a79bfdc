using System.Drawing;
using System.Windows.Forms;

namespace GC_Calculator_Tools
{
    partial class VaporCalc
    {
        private System.ComponentModel.IContainer components = null;
        private ComboBox cbSolvent;
        private TextBox txtVolume, txtTemperature, txtPressure;
        private Label lblPressure, lblVaporVolume;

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
            this.cbSolvent = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            this.txtVolume = new TextBox { Text = "1" };
            this.txtTemperature = new TextBox { Text = "250" };
            this.txtPressure = new TextBox();
            this.lblVaporVolume = new Label();
            this.lblPressure = new Label();
            Control[] inputs = { cbSolvent, txtVolume, txtTemperature, txtPressure, lblVaporVolume };
            Label[] labels =
            {
                new Label { Text = "Solvent" }, new Label { Text = "Injected volume (µL)" }, new Label { Text = "Inlet temperature (°C)" },
                lblPressure, new Label { Text = "Vapour volume (µL)" },
            };
            for (int i = 0; i < inputs.Length; i++)
            {
                int y = 12 + i * 28 + (i == 4 ? 12 : 0);
                labels[i].Location = new Point(12, y + 3);
                labels[i].Size = new Size(180, 18);
                inputs[i].Location = new Point(196, y);
                inputs[i].Size = new Size(120, 21);
                inputs[i].TabIndex = i;
                this.Controls.Add(labels[i]);
                this.Controls.Add(inputs[i]);
            }
            this.Name = "VaporCalc";
            this.Size = new Size(330, 164);
            this.ResumeLayout(false);
        }
    }
}

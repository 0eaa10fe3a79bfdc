using System.Drawing;
using System.Windows.Forms;
using Agilent.Analytical.UIShared;

namespace GC_Calculator_Tools
{
    partial class FlowCalculator9K
    {
        private System.ComponentModel.IContainer components = null;
        private ComboBox cbCalculation, cbGas;
        private TextBox[] txtSetpoints;
        private TextBox txtTrapTemperature, txtColumnTemperature, txtLength, txtDiameter, txtFilm;
        private Label[] lblResults;
        private Label lblMessage;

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
            string pressure = " (" + Notifier.CurrentUnits + ", gauge)";
            this.cbCalculation = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            this.cbGas = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            this.txtSetpoints = new TextBox[7];
            for (int i = 0; i < txtSetpoints.Length; i++)
                this.txtSetpoints[i] = new TextBox();
            this.txtTrapTemperature = new TextBox();
            this.txtColumnTemperature = new TextBox();
            this.txtLength = new TextBox();
            this.txtDiameter = new TextBox();
            this.txtFilm = new TextBox();
            Control[] inputs = { cbCalculation, cbGas, txtSetpoints[0], txtSetpoints[1], txtSetpoints[2], txtSetpoints[3], txtSetpoints[4], txtSetpoints[5], txtSetpoints[6],
                txtTrapTemperature, txtColumnTemperature, txtLength, txtDiameter, txtFilm };
            string[] inputLabels = { "Calculation", "Gas", "Source pressure" + pressure, "Source flow (mL/min)", "Column flow (mL/min)", "Purge pressure" + pressure,
                "Purge flow (mL/min)", "Outlet 1 pressure" + pressure, "Outlet 2 pressure" + pressure, "Trap temperature (°C)", "Column temperature (°C)",
                "Column 1 length (m)", "Column 1 diameter (mm)", "Column 1 film (µm)" };
            GroupBox setpoints = new GroupBox { Text = "Setpoints", Location = new Point(8, 8), Size = new Size(360, 28 + inputs.Length * 26) };
            for (int i = 0; i < inputs.Length; i++)
            {
                setpoints.Controls.Add(new Label { Text = inputLabels[i], Location = new Point(8, 25 + i * 26), Size = new Size(210, 18) });
                inputs[i].Location = new Point(222, 22 + i * 26);
                inputs[i].Size = new Size(130, 21);
                inputs[i].TabIndex = i;
                setpoints.Controls.Add(inputs[i]);
            }
            string[] resultLabels = { "Source pressure" + pressure, "Source flow (mL/min)", "Column flow (mL/min)", "Outlet 1 flow (mL/min)", "Outlet 2 flow (mL/min)",
                "Purge pressure" + pressure, "Purge flow (mL/min)", "Junction pressure" + pressure, "Column 1 avg. velocity (cm/s)" };
            GroupBox results = new GroupBox { Text = "Results", Location = new Point(376, 8), Size = new Size(330, 56 + resultLabels.Length * 26) };
            this.lblResults = new Label[resultLabels.Length];
            for (int i = 0; i < resultLabels.Length; i++)
            {
                results.Controls.Add(new Label { Text = resultLabels[i], Location = new Point(8, 25 + i * 26), Size = new Size(210, 18) });
                this.lblResults[i] = new Label { Location = new Point(222, 25 + i * 26), Size = new Size(100, 18) };
                results.Controls.Add(lblResults[i]);
            }
            this.lblMessage = new Label { Text = "No solution: this calculation needs a resistance that the bus lacks (source, outlet, or a second outlet to split to).", ForeColor = Color.DarkRed,
                Location = new Point(8, 25 + resultLabels.Length * 26), Size = new Size(314, 30), Visible = false };
            results.Controls.Add(lblMessage);
            this.Controls.Add(setpoints);
            this.Controls.Add(results);
            this.Name = "FlowCalculator9K";
            this.Size = new Size(714, 400);
            this.ResumeLayout(false);
        }
    }
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GC_Calculator_Tools
{
    partial class ElimRateCalc
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ErrorProvider errorProvider;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElimRateCalc));
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.grpValues = new System.Windows.Forms.GroupBox();
            this.lbl_sugValveTime = new System.Windows.Forms.Label();
            this.lbl_elimRate = new System.Windows.Forms.Label();
            this.lbl_valveTime = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.grpVariables = new System.Windows.Forms.GroupBox();
            this.lbl_errMsg = new System.Windows.Forms.Label();
            this.rb_Bar = new System.Windows.Forms.RadioButton();
            this.rb_Psi = new System.Windows.Forms.RadioButton();
            this.rb_Kpa = new System.Windows.Forms.RadioButton();
            this.ud_ResidualSolvent = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cb_solvent = new System.Windows.Forms.ComboBox();
            this.ud_InjectedVolume = new System.Windows.Forms.NumericUpDown();
            this.ud_VentFlow = new System.Windows.Forms.NumericUpDown();
            this.ud_OutletPressure = new System.Windows.Forms.NumericUpDown();
            this.ud_InletPressure = new System.Windows.Forms.NumericUpDown();
            this.ud_InletTemp = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.grpValues.SuspendLayout();
            this.grpVariables.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ud_ResidualSolvent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_InjectedVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_VentFlow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_OutletPressure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_InletPressure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_InletTemp)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // grpValues
            // 
            this.grpValues.Controls.Add(this.lbl_sugValveTime);
            this.grpValues.Controls.Add(this.lbl_elimRate);
            this.grpValues.Controls.Add(this.lbl_valveTime);
            this.grpValues.Controls.Add(this.label3);
            this.grpValues.Controls.Add(this.label2);
            this.grpValues.Controls.Add(this.label1);
            resources.ApplyResources(this.grpValues, "grpValues");
            this.grpValues.Name = "grpValues";
            this.grpValues.TabStop = false;
            // 
            // lbl_sugValveTime
            // 
            resources.ApplyResources(this.lbl_sugValveTime, "lbl_sugValveTime");
            this.lbl_sugValveTime.BackColor = System.Drawing.Color.Transparent;
            this.lbl_sugValveTime.Name = "lbl_sugValveTime";
            // 
            // lbl_elimRate
            // 
            resources.ApplyResources(this.lbl_elimRate, "lbl_elimRate");
            this.lbl_elimRate.BackColor = System.Drawing.Color.Transparent;
            this.lbl_elimRate.Name = "lbl_elimRate";
            // 
            // lbl_valveTime
            // 
            resources.ApplyResources(this.lbl_valveTime, "lbl_valveTime");
            this.lbl_valveTime.BackColor = System.Drawing.Color.Transparent;
            this.lbl_valveTime.Name = "lbl_valveTime";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // grpVariables
            // 
            this.grpVariables.Controls.Add(this.lbl_errMsg);
            this.grpVariables.Controls.Add(this.rb_Bar);
            this.grpVariables.Controls.Add(this.rb_Psi);
            this.grpVariables.Controls.Add(this.rb_Kpa);
            this.grpVariables.Controls.Add(this.ud_ResidualSolvent);
            this.grpVariables.Controls.Add(this.label12);
            this.grpVariables.Controls.Add(this.label11);
            this.grpVariables.Controls.Add(this.label10);
            this.grpVariables.Controls.Add(this.label9);
            this.grpVariables.Controls.Add(this.label8);
            this.grpVariables.Controls.Add(this.label7);
            this.grpVariables.Controls.Add(this.label6);
            this.grpVariables.Controls.Add(this.cb_solvent);
            this.grpVariables.Controls.Add(this.ud_InjectedVolume);
            this.grpVariables.Controls.Add(this.ud_VentFlow);
            this.grpVariables.Controls.Add(this.ud_OutletPressure);
            this.grpVariables.Controls.Add(this.ud_InletPressure);
            this.grpVariables.Controls.Add(this.ud_InletTemp);
            resources.ApplyResources(this.grpVariables, "grpVariables");
            this.grpVariables.Name = "grpVariables";
            this.grpVariables.TabStop = false;
            // 
            // lbl_errMsg
            // 
            resources.ApplyResources(this.lbl_errMsg, "lbl_errMsg");
            this.lbl_errMsg.Name = "lbl_errMsg";
            // 
            // rb_Bar
            // 
            resources.ApplyResources(this.rb_Bar, "rb_Bar");
            this.rb_Bar.BackColor = System.Drawing.Color.Transparent;
            this.rb_Bar.Name = "rb_Bar";
            this.rb_Bar.UseVisualStyleBackColor = false;
            this.rb_Bar.CheckedChanged += new System.EventHandler(this.RadioButtonUnits_CheckedChanged);
            // 
            // rb_Psi
            // 
            resources.ApplyResources(this.rb_Psi, "rb_Psi");
            this.rb_Psi.BackColor = System.Drawing.Color.Transparent;
            this.rb_Psi.Name = "rb_Psi";
            this.rb_Psi.UseVisualStyleBackColor = false;
            this.rb_Psi.CheckedChanged += new System.EventHandler(this.RadioButtonUnits_CheckedChanged);
            // 
            // rb_Kpa
            // 
            resources.ApplyResources(this.rb_Kpa, "rb_Kpa");
            this.rb_Kpa.BackColor = System.Drawing.Color.Transparent;
            this.rb_Kpa.Checked = true;
            this.rb_Kpa.Name = "rb_Kpa";
            this.rb_Kpa.TabStop = true;
            this.rb_Kpa.UseVisualStyleBackColor = false;
            this.rb_Kpa.CheckedChanged += new System.EventHandler(this.RadioButtonUnits_CheckedChanged);
            // 
            // ud_ResidualSolvent
            // 
            this.ud_ResidualSolvent.DecimalPlaces = 1;
            resources.ApplyResources(this.ud_ResidualSolvent, "ud_ResidualSolvent");
            this.ud_ResidualSolvent.Name = "ud_ResidualSolvent";
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cb_solvent
            // 
            this.cb_solvent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_solvent.DropDownWidth = 120;
            this.cb_solvent.FormattingEnabled = true;
            resources.ApplyResources(this.cb_solvent, "cb_solvent");
            this.cb_solvent.Name = "cb_solvent";
            // 
            // ud_InjectedVolume
            // 
            resources.ApplyResources(this.ud_InjectedVolume, "ud_InjectedVolume");
            this.ud_InjectedVolume.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.ud_InjectedVolume.Name = "ud_InjectedVolume";
            // 
            // ud_VentFlow
            // 
            resources.ApplyResources(this.ud_VentFlow, "ud_VentFlow");
            this.ud_VentFlow.Maximum = new decimal(new int[] {
            1250,
            0,
            0,
            0});
            this.ud_VentFlow.Name = "ud_VentFlow";
            this.ud_VentFlow.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // ud_OutletPressure
            // 
            this.ud_OutletPressure.DecimalPlaces = 3;
            this.ud_OutletPressure.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            resources.ApplyResources(this.ud_OutletPressure, "ud_OutletPressure");
            this.ud_OutletPressure.Maximum = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            this.ud_OutletPressure.Name = "ud_OutletPressure";
            // 
            // ud_InletPressure
            // 
            this.ud_InletPressure.DecimalPlaces = 3;
            this.ud_InletPressure.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            resources.ApplyResources(this.ud_InletPressure, "ud_InletPressure");
            this.ud_InletPressure.Maximum = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            this.ud_InletPressure.Name = "ud_InletPressure";
            // 
            // ud_InletTemp
            // 
            resources.ApplyResources(this.ud_InletTemp, "ud_InletTemp");
            this.ud_InletTemp.Maximum = new decimal(new int[] {
            450,
            0,
            0,
            0});
            this.ud_InletTemp.Name = "ud_InletTemp";
            this.ud_InletTemp.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // ElimRateCalc
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.GhostWhite;
            this.Controls.Add(this.grpVariables);
            this.Controls.Add(this.grpValues);
            this.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.Name = "ElimRateCalc";
            this.Load += new System.EventHandler(this.ElimRateCalc_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.grpValues.ResumeLayout(false);
            this.grpValues.PerformLayout();
            this.grpVariables.ResumeLayout(false);
            this.grpVariables.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ud_ResidualSolvent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_InjectedVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_VentFlow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_OutletPressure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_InletPressure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_InletTemp)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpVariables;
        private System.Windows.Forms.Label lbl_errMsg;
        private System.Windows.Forms.RadioButton rb_Bar;
        private System.Windows.Forms.RadioButton rb_Psi;
        private System.Windows.Forms.RadioButton rb_Kpa;
        private System.Windows.Forms.NumericUpDown ud_ResidualSolvent;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cb_solvent;
        private System.Windows.Forms.NumericUpDown ud_InjectedVolume;
        private System.Windows.Forms.NumericUpDown ud_VentFlow;
        private System.Windows.Forms.NumericUpDown ud_OutletPressure;
        private System.Windows.Forms.NumericUpDown ud_InletPressure;
        private System.Windows.Forms.NumericUpDown ud_InletTemp;
        private System.Windows.Forms.GroupBox grpValues;
        private System.Windows.Forms.Label lbl_sugValveTime;
        private System.Windows.Forms.Label lbl_elimRate;
        private System.Windows.Forms.Label lbl_valveTime;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
    }
}

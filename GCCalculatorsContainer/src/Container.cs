/*
 * Hosts the GC calculators, each shown as a control inside a modal dialog. A launcher instance
 * with Calculator left at None and a Tag set shows a CalcPicker, and the picker's
 * CalculatorChanged event is routed to SwapCalc. Given any other Calculator value, OnLoad opens
 * that calculator directly and then closes itself. SwapCalc builds the chosen control, hosts it in
 * a new Container shown with ShowDialog, and disposes the control once the dialog is closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Analytical.UIShared;
using static Agilent.Analytical.UIShared.Units;
using GC_Calculator_Tools;
using Agilent.Analytical.Aqm.FlowCalculations;
using GCCalculatorsContainer.Properties;

namespace GCCalculatorsContainer
{
    public class CalculatorEventArgs : EventArgs
    {
        public CalculatorEnum Calculator { get; set; }

        public CalculatorEventArgs(CalculatorEnum calc)
       {
            Calculator = calc;
        }
    }
    public class Container : Form
    {
        public CalculatorEnum Calculator { get; set; }

        static Container()
        {
            // The shared units start at kPa once, with the launcher; the calculator dialogs keep
            // the units the user chose.
            Notifier.CurrentUnits = EPressureUnits.kPa;
        }

        public Container()
        {
            this.InitializeComponent();
            Lucid.StyleForm(this);
            }

        protected override void OnLoad(EventArgs e)
        {
            switch (Calculator)
            {
                case CalculatorEnum.None:
                    // Only the launcher gets a picker. The dialogs built in SwapCalc also run with
                    // Calculator at None, but they have no Tag, so they just show the control they
                    // were given.
                    if (this.Tag != null)
                    {
                        CalcPicker cp = new CalcPicker();
                        cp.CalculatorChanged += (sender, args) =>
                        {
                            // BeginInvoke queues SwapCalc to run after this handler returns, so
                            // the modal dialog is not opened while the picker is still raising its
                            // event.
                            BeginInvoke(new Action<CalculatorEnum>(SwapCalc), args.Calculator);
                        };
                        this.Controls.Add(cp);
                        Text = Properties.Resources.title_GCCalculators;
                    }
                    base.OnLoad(e);
                    break;
                default:
                    // ShowDialog blocks until the user closes the calculator, and the launcher
                    // closes after that without ever showing a picker.
                    SwapCalc(Calculator);
                    this.Close();
                    break;
            }
        }

        protected void SwapCalc(CalculatorEnum calc)
        {
            string title = "";
            Control calcControl = null;
            try
            {
                switch (calc)
            {
                case CalculatorEnum.VaporVolume:
                    calcControl = new VaporCalc();
                    title = Resources.title_VaporVolume;
                    break;

                case CalculatorEnum.PressureFlow:
                    // Holding Shift and Control at the moment the pressure/flow calculator is
                    // chosen opens the alternate FlowCalculator9K instead.
                    if (ModifierKeys == (Keys.Shift | Keys.Control))
                    {
                        calcControl = new FlowCalculator9K(null, default(AqmPneumaticCalculationType), null, null, AqmBusType.Column, (AqmGasType)2, null);  // empty start, but with parameterized constructor in hopes of Column mode
                        title = Resources.title_FlowCalc;
                    }
                    else
                    {
                        PressureFlowCalc pfCalc = new PressureFlowCalc();
                        // Passes the shared units into the new calculator so it opens in the
                        // current pressure units.
                        pfCalc.PressureUnits = Notifier.CurrentUnits;
                        calcControl = pfCalc;
                        title = Resources.title_PressureFlow;
                    }
                    break;

                case CalculatorEnum.ElimRate:
                    calcControl = new ElimRateCalc();
                    title = Resources.title_ElimRateCalc;
                    break;
                case CalculatorEnum.MethodTranslator:
                    calcControl = new MethodTranslator();
                    title = Resources.title_MethodTranslator;
                    break;
                case CalculatorEnum.None:
                default:
                    break;
                }
                // The new Container keeps the default Calculator value of None and has no Tag, so
                // its OnLoad adds nothing. Clearing its Controls leaves the calculator control as
                // the form's only child.
                using (Form frm = new Container())
                {
                    frm.Controls.Clear();
                    frm.Controls.Add(calcControl);
                    Lucid.SetBackground(calcControl);
                    frm.Text = title;
                    frm.ShowDialog();
                }
            }
            finally
            {
                // The control is disposed in finally, so it is released even if building or
                // showing the dialog throws.
                if (calcControl != null)
                {
                    calcControl.Dispose();
                }
            }
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Container));
            this.SuspendLayout();
            // 
            // Container
            // 
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Container";
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ResumeLayout(false);

        }

        private IContainer components;
    }
}

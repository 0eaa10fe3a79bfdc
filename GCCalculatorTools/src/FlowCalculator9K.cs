using System;
using System.Windows.Forms;
using Agilent.Analytical.Aqm.FlowCalculations;
using Agilent.Analytical.UIShared;
using AqmFlowCalculations;

namespace GC_Calculator_Tools
{
    /// <summary>
    /// The flow-calculation library's pneumatics for one bus: setpoints, zone temperatures and
    /// column 1's dimensions in, Module's solver for the chosen calculation, results out.
    /// </summary>
    public partial class FlowCalculator9K : UserControl
    {
        /// <summary>The setpoint slots of the inputs and the result slots shown, in display order.</summary>
        private static readonly int[] SetpointSlots = { 0, 1, 5, 4, 15, 9, 12 };
        private static readonly int[] ResultSlots = { 0, 1, 5, 10, 13, 4, 15, 16 };
        private static readonly bool[] SetpointIsPressure = { true, false, false, true, false, true, true };
        private static readonly bool[] ResultIsPressure = { true, false, false, false, false, true, false, true };

        private readonly AqmFlowCalculationsHelper flowHelper;
        private readonly AqmThermalParameters thermal;
        private readonly AqmPneumaticSegment column;

        /// <summary>
        /// A null helper, thermal parameters or dimensions is replaced by the library's default for
        /// the bus: a new AqmFlowCalculationsHelper, the thermal helper's parameters (a null thermal
        /// helper being the library's own) and column 1's dimensions as the helper configures them.
        /// </summary>
        public FlowCalculator9K(AqmFlowCalculationsHelper flowHelper, AqmPneumaticCalculationType calculation,
            IThermalCalculationsHelper thermalHelper, AqmThermalParameters thermal, AqmBusType bus, AqmGasType gas,
            AqmPneumaticDimensions? columnDimensions)
        {
            InitializeComponent();
            Lucid.SetControlFont(this);
            Lucid.SetBackground(this);
            this.flowHelper = flowHelper ?? new AqmFlowCalculationsHelper(bus, default(AqmDetType), default(AqmDetType));
            this.thermal = thermal ?? (thermalHelper ?? new AqmThermalCalculationsHelper()).GetThermalParameters();
            column = this.flowHelper.m_segs.Find(segment => segment.subgroup == PNEUMATIC_SUBGROUP.Column1);
            if (column != null && columnDimensions.HasValue)
            {
                column.dimensions = columnDimensions.Value;
                this.flowHelper.UpdateSegments();
            }

            foreach (AqmPneumaticCalculationType type in Enum.GetValues(typeof(AqmPneumaticCalculationType)))
                cbCalculation.Items.Add(type);
            cbCalculation.SelectedItem = calculation;
            foreach (AqmGasType type in Enum.GetValues(typeof(AqmGasType)))
                cbGas.Items.Add(type);
            cbGas.SelectedItem = gas;
            double[] setpoints = { 1e6, 1, 1, 0, 0, 0, 0 };
            for (int i = 0; i < setpoints.Length; i++)
                txtSetpoints[i].Text = SetpointIsPressure[i] ? Units.RawToFormat(setpoints[i], UnitsTypes.Pressure, false) : setpoints[i].ToString();
            txtTrapTemperature.Text = (this.thermal.Trap.InitialValue - FlowEngine.TK).ToString("0.##");
            txtColumnTemperature.Text = (this.thermal.Oven.InitialValue - FlowEngine.TK).ToString("0.##");
            if (column != null)
            {
                txtLength.Text = (column.dimensions.Length_cm / 100).ToString("0.###");
                txtDiameter.Text = (column.dimensions.Diameter_cm * 10).ToString("0.####");
                txtFilm.Text = (column.dimensions.FilmThickness_cm * 1e4).ToString("0.###");
            }
            Calculate(null, EventArgs.Empty);

            cbCalculation.SelectedIndexChanged += Calculate;
            cbGas.SelectedIndexChanged += Calculate;
            foreach (Control input in Inputs)
                input.Validated += Calculate;
        }

        private Control[] Inputs
        {
            get
            {
                Control[] inputs = new Control[txtSetpoints.Length + 5];
                txtSetpoints.CopyTo(inputs, 0);
                new Control[] { txtTrapTemperature, txtColumnTemperature, txtLength, txtDiameter, txtFilm }.CopyTo(inputs, txtSetpoints.Length);
                return inputs;
            }
        }

        /// <summary>
        /// Takes the inputs into the thermal parameters, column 1's segment and the setpoints
        /// (pressures gauge in the shared units, made absolute), then solves. An input that is not
        /// a number is refused and the last results stay; a result that is not a finite number is no
        /// solution.
        /// </summary>
        private void Calculate(object sender, EventArgs e)
        {
            Control[] inputs = Inputs;
            double[] values = new double[inputs.Length];
            for (int i = 0; i < inputs.Length; i++)
            {
                bool pressure = i < SetpointIsPressure.Length && SetpointIsPressure[i];
                if (!(pressure ? Units.FormatToRaw(inputs[i].Text, UnitsTypes.Pressure, out values[i]) : double.TryParse(inputs[i].Text, out values[i])))
                {
                    for (int j = 0; j < inputs.Length; j++)
                        inputs[j].Text = lastInputs[j];
                    return;
                }
            }
            lastInputs = Array.ConvertAll(inputs, input => input.Text);

            double[] setpoints = new double[FLOW_CALCULATION.Count];
            for (int i = 0; i < SetpointSlots.Length; i++)
                setpoints[SetpointSlots[i]] = values[i] + (SetpointIsPressure[i] ? FlowEngine.PNTP : 0);
            int n = SetpointSlots.Length;
            thermal.Trap.InitialValue = values[n] + FlowEngine.TK;
            thermal.Oven.InitialValue = values[n + 1] + FlowEngine.TK;
            if (column != null)
            {
                column.dimensions.Length_cm = values[n + 2] * 100;
                column.dimensions.Diameter_cm = values[n + 3] / 10;
                column.dimensions.FilmThickness_cm = values[n + 4] / 1e4;
                flowHelper.UpdateSegments();
            }

            double[] results;
            double velocity;
            IFlowCalculationsHelper helper = flowHelper;
            bool solved = helper.Calculate((AqmPneumaticCalculationType)cbCalculation.SelectedItem, (AqmGasType)cbGas.SelectedItem, thermal, setpoints, out results, out velocity)
                && Array.TrueForAll(results, value => !double.IsNaN(value) && !double.IsInfinity(value));
            lblMessage.Visible = !solved;
            for (int i = 0; i < ResultSlots.Length; i++)
            {
                double value = results[ResultSlots[i]];
                lblResults[i].Text = !solved ? "" : ResultIsPressure[i] ? Units.RawToFormat(value - FlowEngine.PNTP, UnitsTypes.Pressure, false) : value.ToString("0.###");
            }
            lblResults[ResultSlots.Length].Text = solved ? velocity.ToString("0.##") : "";
        }

        private string[] lastInputs;
    }
}

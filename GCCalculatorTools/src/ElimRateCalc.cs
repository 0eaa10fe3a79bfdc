/*
 * Computes a solvent elimination rate and the resulting valve times from inlet temperature, vent
 * flow, injected volume, inlet and outlet pressure, residual solvent, and a solvent picked from a
 * list parsed out of an embedded XML resource. Each NumericUpDown is data-bound by name to the
 * property of the same suffix. The input setters store into the shared variables array and raise
 * AnyValueChanged, which the control handles itself by recomputing and writing the result labels.
 * Pressures are held in whatever unit the radio buttons select, so a unit change converts the
 * stored pressures first and then refits each pressure control's range, decimals and step. Startup
 * order matters: defaults are set and controls bound before the change handlers are attached, and
 * the Load event runs the first calculation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;

using Agilent.Analytical.UIShared;
using Binder = Agilent.Analytical.UIShared.Binder;

namespace GC_Calculator_Tools
{
    public partial class ElimRateCalc : UserControl
    {
        /// <summary>
        /// Keyed by solvent name; the combo box lists these keys and CurrentSolvent looks the
        /// selected one up here.
        /// </summary>
        private SortedList<string, Solvent> solventList;

        // units not coded into class enum because of Lucid constraints
        private static int KPA = 0;
        private static int PSI = 1;
        private static int BAR = 2;

        private static double barPermmHg = 0.001333;
        private static double gasConstant = 83.12;
        /// <summary>
        /// Example: 100 kPa times .01 gives 1 bar.
        /// </summary>
        private static double KPA_TO_BAR = .01;
        /// <summary>
        /// psi divided by MicroBarToPsi gives microbar, and the 1e-6 then turns microbar into bar;
        /// KPA_TO_PSI goes the other way, since 1 kPa is 1e4 microbar.
        /// </summary>
        private static double PSI_TO_BAR = (.000001 / Agilent.Analytical.UIShared.Units.MicroBarToPsi);
        private static double KPA_TO_PSI = (1e4 * Agilent.Analytical.UIShared.Units.MicroBarToPsi);

        /// <summary>
        /// Last computed results; their setters also refresh the result labels.
        /// </summary>
        private double _EliminationRate;
        private double _ValveTime;

        // user holders
        private static int NUM_VARS = 6;
        /// <summary>
        /// Indexes into variables; NUM_VARS must stay one more than the highest index.
        /// </summary>
        private static int INLET_TEMP = 0;
        private static int VENT_FLOW = 1;
        private static int INJECTED_VOL = 2;
        private static int INLET_PRES = 3;
        private static int OUTLET_PRES = 4;
        private static int RESIDUAL_SOLVENT = 5;

        private static int NUM_UNITS = 3;
        
        /// <summary>
        /// Units of the radio button that most recently lost its check, compared with the new units
        /// to choose the order in which a pressure control's Value and Maximum are changed.
        /// </summary>
        private int previousUnits = 0;
        /// <summary>
        /// Set only while CurrentUnits rewrites the stored pressures, so the pressure setters store
        /// the converted number without touching the controls or raising change events.
        /// </summary>
        private bool isFromRadioChange = false;
        /// <summary>
        /// Holds the six inputs as doubles; the decimal properties convert on each get and set. The
        /// inlet and outlet pressure entries are always in CurrentUnits.
        /// </summary>
        private double[] variables;
        private bool[] units;

        /// <summary>
        /// Starts at 0, which is KPA, matching the radio button checked in the designer and the kPa
        /// pressure defaults.
        /// </summary>
        private int _CurrentUnits;

        private bool isFileLoaded = true;

        // initialize controls and tables
        // setup initial defaults and properties
        public ElimRateCalc()
        {
            InitializeComponent();
            Lucid.SetControlFont(this);
            Lucid.SetBackground(this);
            Lucid.SetAppearance(this.grpValues, this.grpVariables, cb_solvent);
            Lucid.SetAppearance(this.rb_Bar, this.rb_Kpa, this.rb_Psi);
            Lucid.SetAppearance(ud_InjectedVolume, ud_InletPressure, ud_InletTemp, ud_OutletPressure, ud_ResidualSolvent, ud_VentFlow);

            // initialize object specific variables
            variables = new double[NUM_VARS];
            // Both arrays must exist before StartupFunctions, because SetDefaults and the bindings
            // read and write variables.
            units = new bool[NUM_UNITS];

            // startup machinery
            StartupFunctions();
        }

        // initialize controls and defaults, read from file
        private void StartupFunctions()
        {
            ClearError();
            // LUCID too stupid to load working defaults at designer time
            SetDefaults();
            // Binding after SetDefaults lets each NumericUpDown pick up its property's default
            // value.
            BindControls(grpVariables.Controls, '_');
            solventList = ReadSolventDataToList();
            // The first solvent is selected here, before the SelectedValueChanged handler below is
            // attached, so this selection triggers no calculation; ElimRateCalc_Load does the
            // first one.
            PopulateComboBox(cb_solvent, solventList);

            // The control listens to its own AnyValueChanged, so an input property change
            // recomputes the results.
            this.AnyValueChanged += new System.EventHandler(holder_AnyValueChanged);
            cb_solvent.SelectedValueChanged += new System.EventHandler(cb_solvent_SelectedValueChanged);
        }

        /// <summary>
        /// Each default differs from the zero the variables array starts with, so every setter
        /// passes its change check. Pressures are given in kPa because CurrentUnits starts as KPA,
        /// and no AnyValueChanged handler is attached yet, so nothing is calculated here.
        /// </summary>
        private void SetDefaults()
        {
            // LUCID too stupid to load working defaults at designer time
            InjectedVolume = 50;
            ResidualSolvent = 10;
            InletPressure = 101.33m;
            OutletPressure = 101.33m;
            VentFlow = 10 * 10;
            InletTemp = 25;
        }

        /// <summary>
        /// Only NumericUpDown children are bound; the property name is the text after the first
        /// token, so ud_InletTemp binds to InletTemp. A name without the token gives IndexOf -1, so
        /// the whole name is used. OnPropertyChanged pushes each edit into the property at once.
        /// </summary>
        private void BindControls(Control.ControlCollection controlList, char token)
        {
            // constraint of LUCID: numeric updown must be named ud_ + property name; substring from underscore token
            foreach (Control ctrl in controlList)
            {
                if (ctrl is NumericUpDown)
                {
                    ctrl.DataBindings.Add(
                        "Value",
                        this,
                        ctrl.Name.Substring(ctrl.Name.IndexOf(token) + 1),
                        false,
                        DataSourceUpdateMode.OnPropertyChanged);

                    Binder.Bind((NumericUpDown)ctrl, "Value", this, ctrl.Name.Substring(ctrl.Name.IndexOf(token) + 1));
                }
            }
        }

        /// <summary>
        /// Pressure control limits per unit: 1035 kPa, 150 psi, 10.35 bar. Any other value falls
        /// back to 50000, the limit the designer gives both pressure controls.
        /// </summary>
        private decimal GetUnitMaxValue(int pressureUnits)
        {
            if (pressureUnits == KPA){
                return 1035.0m;
            }
            if (pressureUnits == PSI){
                return 150.0m;
            }
            if (pressureUnits == BAR){
                return 10.350m;
            }
            return 50000m;
        }

        // parse unitOption radio button name for unit identification
        private static int GetNumberFromName(string name)
        {
            // Case-insensitive, so rb_Kpa maps to KPA and rb_Psi to PSI; any name with neither,
            // such as rb_Bar, maps to BAR.
            string nameCheck = name.ToLower();
            if (nameCheck.Contains("kpa"))
                return KPA;
            else if (nameCheck.Contains("psi"))
                return PSI;
            else
                return BAR;
        }

        // set decimal places of pressure inputs
        // required: supplied current decimal places var must match unit of pressures
        private void ChangeDecimalPlaces(int units)
        {
            // kPa shows 2 decimals, psi 3 and bar 4; ChangeIncrement uses the matching step so one
            // click moves the last shown digit.
            if (units == KPA)
            {
                ud_InletPressure.DecimalPlaces = 2;
                ud_OutletPressure.DecimalPlaces = 2;
            }
            else if (units == PSI)
            {
                ud_InletPressure.DecimalPlaces = 3;
                ud_OutletPressure.DecimalPlaces = 3;
            }
            else
            {
                ud_InletPressure.DecimalPlaces = 4;
                ud_OutletPressure.DecimalPlaces = 4;
            }
        }

        // set controls increment of pressure inputs
        private void ChangeIncrement(int units)
        {
            if (units == KPA)
            {
                ud_InletPressure.Increment = .01M;
                ud_OutletPressure.Increment = .01M;
            }
            else if (units == PSI)
            {
                ud_InletPressure.Increment = .001M;
                ud_OutletPressure.Increment = .001M;
            }
            else
            {
                ud_InletPressure.Increment = .0001M;
                ud_OutletPressure.Increment = .0001M;
            }
        }

        // read file xml data into SortedList
        internal static SortedList<string, Solvent> ReadSolventDataToList()
        {
            // Returns solvents keyed and sorted by name. The resource string is turned into ASCII
            // bytes so XmlReader can read it as a stream.
            SortedList<string, Solvent> outputList = new SortedList<string, Solvent>();

            ASCIIEncoding encoding = new ASCIIEncoding();
            MemoryStream stream = new MemoryStream(encoding.GetBytes(Properties.Resources.ElimRateData));

            string name;
            double aval;
            double bval;
            double mw;
            double dense;

            stream.Seek(0, SeekOrigin.Begin);

            using (XmlReader xmlReader = XmlReader.Create(stream))
            {
                // Each solvent element must hold name, a-value, b-value, molweight and density in
                // that order, since ReadToFollowing only moves forward; a non-numeric value makes
                // the read throw, and a duplicate name makes SortedList.Add throw.
                while (xmlReader.ReadToFollowing("solvent"))
                {
                    xmlReader.ReadToFollowing("name");
                    name = xmlReader.ReadElementContentAsString();
                    xmlReader.ReadToFollowing("a-value");
                    aval = xmlReader.ReadElementContentAsDouble();
                    xmlReader.ReadToFollowing("b-value");
                    bval = xmlReader.ReadElementContentAsDouble();
                    xmlReader.ReadToFollowing("molweight");
                    mw = xmlReader.ReadElementContentAsDouble();
                    xmlReader.ReadToFollowing("density");
                    dense = xmlReader.ReadElementContentAsDouble();
                    outputList.Add(name, new Solvent(name, aval, bval, mw, dense));
                }
            }

            return outputList;
        }

        // for a given ComboBox and List<Solvent>, add all solvents to the ComboBox
        // clear selection
        // invoked after data is read from file into list
        private static void PopulateComboBox(ComboBox box, SortedList<string, Solvent> itemList)
        {
            box.Items.Clear();
            box.BeginUpdate();

            // Keys arrive sorted from the SortedList, so the box lists solvents by name; the
            // Contains check skips a repeated key.
            foreach (KeyValuePair<string, Solvent> item in itemList)
            {
                if (!box.Items.Contains(item.Key))
                {
                    box.Items.Add(item.Key);
                }
            }

            box.EndUpdate();
            // Selects the first solvent so CurrentSolvent is not null; the list must hold at least
            // one item, or setting index 0 throws.
            box.SelectedIndex = 0;
        }

        // A = B(-P(sat)/R(gas)T(ol))/[R(gas)T(ol) / A(orv) * P(outlet) / P(inlet) * DeltaT / 1000 * 1000]
        // R = R(mw,solvent) * P(sat) / D(solvent) / R(gas) /T(inlet) /K * P(outlet) / P(inlet) * Q(vent) / 100
        // BASED ON INLET TEMP, INLET PRESSURE, OUTLET PRESSURE, SOLVENT, AND VENT FLOW.
        // RESULT IS RATE OF FLOW IN MILLILITERS (LIQUID EQUIVALENT)
        private double CalculateEliminationRate(Solvent solvent)
        {
            // No selected solvent gives positive infinity, which EliminationRate shows as 0 and
            // which makes the valve time 0.
            if (solvent == null)
                return System.Double.PositiveInfinity;

            double partPress = CalculatePartialPressure(solvent, CtoK((double)InletTemp));

            // Rate = MolWeight times partial pressure, over Density times gasConstant times the
            // kelvin temperature, times outlet over inlet pressure (both in bar) times VentFlow.
            // An inlet pressure of 0 gives infinity or NaN, which the result setters show as 0.
            return (((solvent.MolWeight * partPress) / (solvent.Density * gasConstant * CtoK((double)InletTemp)))
                * (GetOutletPressureAs(BAR)
                / GetInletPressureAs(BAR) * (double)VentFlow));
        }

        private static double CalculatePartialPressure(Solvent solvent, double inletTemp)
        {
            // 10 raised to (-0.05223 times A over the kelvin temperature, plus B), scaled by
            // barPermmHg.
            return Math.Pow(10, -0.05223 * solvent.A_constant / inletTemp + solvent.B_constant) * barPermmHg;
        }

        // set display variables
        private void UpdateDependentVals()
        {
            // The rate must be set first because ValveTime reads it. Example: InjectedVolume 50
            // and a rate of 0.1 give 50 / 1000 / 0.1 = 0.5.
            EliminationRate = CalculateEliminationRate(this.CurrentSolvent);
            ValveTime = (double)this.InjectedVolume / 1000.0 / EliminationRate;
        }

        // straight conversion
        private static double CtoK(double tempC)
        {
            // Adds FlowEngine.TK to a Celsius value.
            return tempC + FlowEngine.TK;
        }

        // straight conversion
        private static double ConvertUnits(double val, int from, int to)
        {
            // Each unit pair uses one factor, multiplied one way and divided the other. Example:
            // 101.33 kPa to bar is 101.33 * .01 = 1.0133, and 1.0133 bar back to kPa is 1.0133 /
            // .01 = 101.33.
            double newVal = val;
            if (from == KPA){
                if (to == PSI){
                    newVal = (val * KPA_TO_PSI);
                }
                else{
                   newVal = (val * KPA_TO_BAR);
                }
            }
            else if (from == PSI){
                if (to == KPA){
                    newVal = (val / KPA_TO_PSI);
                }
                else{
                    newVal = (val * PSI_TO_BAR);
                }
            }
            else{
                if (to == KPA){
                    newVal = (val / KPA_TO_BAR);
                }
                else{
                    newVal = (val / PSI_TO_BAR);
                }
            }
            return newVal;
        }

        private double GetInletPressureAs(int convertTo)
        {
            // Stored pressures are in CurrentUnits, so that is the source unit of the conversion.
            return ConvertUnits((double)InletPressure, CurrentUnits, convertTo);
        }

        private double GetOutletPressureAs(int convertTo)
        {
            return ConvertUnits((double)OutletPressure, CurrentUnits, convertTo);
        }
        
        /// <summary>
        /// With a null control the message goes into lbl_errMsg's text and its error icon, aligned
        /// top-left; with any other control only the error on lbl_errMsg is set and the label text
        /// is left as it was.
        /// </summary>
        protected void SetError(Control control, string msg)
        {
            if (control == null)
            {
                lbl_errMsg.Text = msg;
                errorProvider.SetIconAlignment(lbl_errMsg, ErrorIconAlignment.TopLeft);
                errorProvider.SetError(lbl_errMsg, msg);
            }
            else
            {
                errorProvider.SetError(lbl_errMsg, msg);
            }
        }

        protected void ClearError()
        {
            // Removes every error this provider shows and empties the label.
            errorProvider.Clear();
            lbl_errMsg.ResetText();
        }
        
        // changes units and decimal and increment display
        private void RadioButtonUnits_CheckedChanged(object sender, EventArgs e)
        {
            // Runs for both the button gaining its check and the one losing it; the losing one
            // only records previousUnits.
            RadioButton rb = sender as RadioButton;
            // changed to checked status, checked should be only ONE
            if (rb.Checked)
            {
                // Setting CurrentUnits converts the stored pressures into the new unit before the
                // control ranges are adjusted below.
                CurrentUnits = GetNumberFromName(rb.Name);

                // pressure in members is in kpa as defaults
                // inlet pressure first
                // new units in a higher range
                // take current pressure, convert to those units, just set the value
                if (InletPressure > GetUnitMaxValue(CurrentUnits))
                {
                    // The converted value is above the new limit, so the limit is applied and the
                    // control set to it.
                    ud_InletPressure.Maximum = GetUnitMaxValue(CurrentUnits);
                    ud_InletPressure.Value = GetUnitMaxValue(CurrentUnits);
                }
                // new units in lower range
                // then change max, then set value   
                else if (GetUnitMaxValue(CurrentUnits) > GetUnitMaxValue(previousUnits))
                {
                    // Raising the limit before the value avoids assigning a Value above the old
                    // Maximum, which NumericUpDown rejects. Example: 1.0133 bar becomes 101.33
                    // kPa, above the bar limit 10.35 but under 1035.
                    ud_InletPressure.Maximum = GetUnitMaxValue(CurrentUnits);
                    ud_InletPressure.Value = InletPressure;
                }
                // new units within previous range
                // then set value, then change max
                else
                {
                    // Setting the value first puts the converted number inside the smaller range
                    // before the limit drops. Example: 101.33 kPa becomes 1.0133 bar and is placed
                    // before Maximum falls from 1035 to 10.35.
                    ud_InletPressure.Value = InletPressure;
                    ud_InletPressure.Maximum = GetUnitMaxValue(CurrentUnits);
                }

                // now outlet pressure
                // new units in a higher range
                // take current pressure, convert to those units, just set the value
                if (OutletPressure > GetUnitMaxValue(CurrentUnits))
                {
                    ud_OutletPressure.Maximum = GetUnitMaxValue(CurrentUnits);
                    ud_OutletPressure.Value = GetUnitMaxValue(CurrentUnits);
                }
                // new units in lower range
                // then change max, then set value
                else if (GetUnitMaxValue(CurrentUnits) > GetUnitMaxValue(previousUnits))
                {
                    ud_OutletPressure.Maximum = GetUnitMaxValue(CurrentUnits);
                    ud_OutletPressure.Value = OutletPressure;
                }
                // new units within previous range
                // then set value, then change max
                else
                {
                    ud_OutletPressure.Value = OutletPressure;
                    ud_OutletPressure.Maximum = GetUnitMaxValue(CurrentUnits);
                }

                // Decimals and step follow the new units once the values are in place.
                ChangeDecimalPlaces(CurrentUnits);
                ChangeIncrement(CurrentUnits);
            }
            else
                previousUnits = GetNumberFromName(rb.Name); 
        }

        // watch for key changed
        private void holder_AnyValueChanged(object sender, EventArgs e)
        {
            UpdateDependentVals();
        }

        // changes inputs that affect calculations
        private void cb_solvent_SelectedValueChanged(object sender, EventArgs e)
        {
            // A new solvent changes MolWeight, Density and the A and B constants, so the results
            // are recomputed.
            UpdateDependentVals();
        }

        #region Properties

        public decimal InletTemp
        {
            get { return (decimal)variables[INLET_TEMP]; }
            set
            {
                // Setters compare as doubles and do nothing on an unchanged value, so a binding
                // writing back the same number raises no events.
                if (variables[INLET_TEMP] != (double)value)
                {
                    // Writes the control too, covering values set from code rather than through
                    // the binding.
                    ud_InletTemp.Value = value;
                    variables[INLET_TEMP] = (double)value;
                    OnInletTempChanged(EventArgs.Empty);
                    OnAnyValueChanged(EventArgs.Empty);
                }
            }
        }

        public decimal VentFlow
        {
            get { return (decimal)variables[VENT_FLOW]; }
            set
            {
                if (variables[VENT_FLOW] != (double)value)
                {
                    variables[VENT_FLOW] = (double)value;
                    OnVentFlowChanged(EventArgs.Empty);
                    OnAnyValueChanged(EventArgs.Empty);
                }
            }
        }

        public decimal InjectedVolume
        {
            get { return (decimal)variables[INJECTED_VOL]; }
            set
            {
                if (variables[INJECTED_VOL] != (double)value)
                {
                    ud_InjectedVolume.Value = value;
                    variables[INJECTED_VOL] = (double)value;
                    OnInjectedVolumeChanged(EventArgs.Empty);
                    OnAnyValueChanged(EventArgs.Empty);
                }
            }
        }

        // set ud directly to avoid double-setting for radio button change
        public decimal InletPressure
        {
            get { return (decimal)variables[INLET_PRES]; }
            set
            {
                if (variables[INLET_PRES] != (double)value)
                {
                    variables[INLET_PRES] = (double)value;
                    // With isFromRadioChange set, only the stored number changes; the radio
                    // handler then writes the control under the new range.
                    if (!isFromRadioChange)
                    {
                        ud_InletPressure.Value = value;
                        OnInletPressureChanged(EventArgs.Empty);
                        OnAnyValueChanged(EventArgs.Empty);
                    }
                }
            }
        }

        // set ud directly to avoid double-setting for radio button change
        public decimal OutletPressure
        {
            get { return (decimal)variables[OUTLET_PRES];}
            set
            {
                if (variables[OUTLET_PRES] != (double)value)
                {
                    variables[OUTLET_PRES] = (double)value;
                    if (!isFromRadioChange)
                    {
                        OnOutletPressureChanged(EventArgs.Empty);
                        OnAnyValueChanged(EventArgs.Empty);
                    }
                }
            }
        }

        public decimal ResidualSolvent
        {
            get { return (decimal)variables[RESIDUAL_SOLVENT]; }
            set
            {
                if (variables[RESIDUAL_SOLVENT] != (double)value)
                {
                    variables[RESIDUAL_SOLVENT] = (double)value;
                    OnResidualSolventChanged(EventArgs.Empty);
                    OnAnyValueChanged(EventArgs.Empty);
                }
            }
        }

        public int CurrentUnits
        {
            get { return _CurrentUnits; }
            set
            {
                if (_CurrentUnits != value)
                {
                    int oldUnits = _CurrentUnits;
                    // Reduced with Math.Abs(value % 3), so 4 becomes PSI and -2 becomes BAR.
                    _CurrentUnits = Math.Abs(value % 3);
                    // Both pressures are converted from the old to the new unit under the flag,
                    // which is cleared before CurrentUnitsChanged is raised.
                    this.isFromRadioChange = true;
                    this.InletPressure = (decimal)ConvertUnits(variables[INLET_PRES], oldUnits, _CurrentUnits);
                    this.OutletPressure = (decimal)ConvertUnits(variables[OUTLET_PRES], oldUnits, _CurrentUnits);
                    this.isFromRadioChange = false;
                    OnCurrentUnitsChanged(EventArgs.Empty);
                }
            }
        }

        public bool KpaChecked
        {
            // These flags only read and write the units slot for each unit; they do not check or
            // read the radio buttons.
            get { return units[KPA]; }
            set { units[KPA] = value; }
        }
        
        public bool PsiChecked
        {
            get { return units[PSI]; }
            set { units[PSI] = value; }
        }

        public bool BarChecked
        {
            get { return units[BAR]; }
            set { units[BAR] = value; }
        }

        #endregion

        #region Events

        public event System.EventHandler InletTempChanged;
        /// <summary>
        /// Each On method raises its event only when a handler is attached.
        /// </summary>
        protected void OnInletTempChanged(EventArgs e)
        {
            if (InletTempChanged != null)
                InletTempChanged(this, e);
        }

        public event System.EventHandler VentFlowChanged;
        protected void OnVentFlowChanged(EventArgs e)
        {
            if (VentFlowChanged != null)
                VentFlowChanged(this, e);
        }

        public event System.EventHandler InjectedVolumeChanged;
        protected void OnInjectedVolumeChanged(EventArgs e)
        {
            if (InjectedVolumeChanged != null)
                InjectedVolumeChanged(this, e);
        }

        public event System.EventHandler InletPressureChanged;
        protected void OnInletPressureChanged(EventArgs e)
        {
            if (InletPressureChanged != null)
                InletPressureChanged(this, e);
        }

        public event System.EventHandler OutletPressureChanged;
        protected void OnOutletPressureChanged(EventArgs e)
        {
            if (OutletPressureChanged != null)
                OutletPressureChanged(this, e);
        }

        public event System.EventHandler ResidualSolventChanged;
        protected void OnResidualSolventChanged(EventArgs e)
        {
            if (ResidualSolventChanged != null)
                ResidualSolventChanged(this, e);
        }

        public event System.EventHandler AnyValueChanged;
        protected void OnAnyValueChanged(EventArgs e)
        {
            if (AnyValueChanged != null)
                AnyValueChanged(this, e);
        }

        public event System.EventHandler CurrentUnitsChanged;
        protected void OnCurrentUnitsChanged(EventArgs e)
        {
            if (CurrentUnitsChanged != null)
                CurrentUnitsChanged(this, e);
        }

        #endregion

        // update display boxes
        public double EliminationRate
        {
            get { return _EliminationRate; }
            set 
            {
                // The label shows the rate times 1000 with two decimals, so 0.05 shows as 50.00;
                // infinity or NaN shows 0, while the raw value is still stored.
                _EliminationRate = value;
                if (System.Double.IsInfinity(value) || System.Double.IsNaN(value))
                {
                    lbl_elimRate.Text = "0";
                }
                else
                {
                    lbl_elimRate.Text = (value * 1000).ToString("F2");
                }
            }
        }

        // update display boxes
        public double ValveTime
        {
            get { return _ValveTime;}
            set 
            { 
                _ValveTime = value;
                if (System.Double.IsNaN(value) || System.Double.IsInfinity(value))
                {
                    lbl_valveTime.Text = "0";
                    lbl_sugValveTime.Text = "0";
                }
                else
                {
                    lbl_valveTime.Text = value.ToString("F2");
                    // The suggested time removes the ResidualSolvent percentage: a time of 0.5
                    // with 10 gives 0.5 * 0.9 = 0.45.
                    lbl_sugValveTime.Text = (value * ((100.0 - (double)ResidualSolvent) / 100.0)).ToString("F2");
                }
            }
        }

        // read readonly combobox value from supplied solvent list
        public Solvent CurrentSolvent
        {
            get
            {
                // The combo box holds the list keys, so the selected string indexes solventList
                // directly.
                if (cb_solvent.SelectedItem == null)
                    return null;
                else
                    return solventList[(string)(cb_solvent.SelectedItem)];
            }
        }

        #region Accessors
        // required UI interface functions for file loading
        // recalculate real values after loading complete
        // event fires while loading
        private void ElimRateCalc_Load(object sender, EventArgs e)
        {
            // Runs the first calculation, since the defaults and the initial solvent selection
            // were set before the change handlers were attached.
            UpdateDependentVals();
        }

        // set after loading from file complete
        public decimal calcInletTemp
        {
            get { return InletTemp; }
            set { this.InletTemp = value; }
        }

        // set after loading from file complete
        public decimal calcVentFlow
        {
            get { return VentFlow; }
            set { this.VentFlow = value; }
        }

        // set after loading from file complete
        public decimal calcInjectedVolume
        {
            get { return InjectedVolume; }
            // Also writes the control directly, which reaches it even when the property setter
            // skips an unchanged value.
            set { this.InjectedVolume = value; ud_InjectedVolume.Value = value; }
        }



        public bool SuggVentTimeEnabled
        {
            get { return lbl_sugValveTime.Visible; }
            // Shows or hides the caption label with the value label; the getter reads only the
            // value label.
            set { lbl_sugValveTime.Visible = value; label3.Visible = value; }
        }



        public bool ValveTimeEnabled
        {
            get { return lbl_valveTime.Visible; }
            set { lbl_valveTime.Visible = value; label2.Visible = value; }
        }

        

        public bool PressureUnitsControlDisplayed
        {
            // The getter reports rb_Bar only; the setter enables or disables all three buttons
            // together.
            get { return rb_Bar.Enabled; }
            set 
            { 
                rb_Bar.Enabled = value; 
                rb_Kpa.Enabled = value; 
                rb_Psi.Enabled = value; 
            }
        }

        public Units.EPressureUnits PressureUnits
        {
            get 
            {
                // kPa, then bar; anything else, including no button checked, reads as psi.
                if (rb_Kpa.Checked)
                    return Units.EPressureUnits.kPa;
                if (rb_Bar.Checked)
                    return Units.EPressureUnits.bar;
                else
                    return Units.EPressureUnits.psi;
            }
            set 
            {
                switch (value)
                {
                    case Units.EPressureUnits.bar:
                        // Checking a button runs RadioButtonUnits_CheckedChanged, which converts
                        // the pressures; an enum value not listed changes nothing.
                        rb_Bar.Checked = true;
                        break;
                    case Units.EPressureUnits.kPa:
                        rb_Kpa.Checked = true;
                        // After switching to kPa, both pressure limits are set back to the kPa
                        // maximum of 1035.
                        ud_OutletPressure.Maximum = GetUnitMaxValue(KPA);
                        ud_InletPressure.Maximum = GetUnitMaxValue(KPA);
                        break;
                    case Units.EPressureUnits.psi:
                        rb_Psi.Checked = true;
                        break;
                }
            }
        }
        #endregion
    }
}

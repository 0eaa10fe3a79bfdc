namespace Agilent.Analytical.Aqm.FlowCalculations
{
    public enum AqmBusType
    {
        Column,
    }

    public enum AqmDetType
    {
    }

    /// <summary>The carrier gases, in the order of GAS_TYPE.</summary>
    public enum AqmGasType
    {
        Nitrogen,
        Hydrogen,
        Helium,
        ArgonMethane,
        Argon,
    }

    /// <summary>One value per solver of Module; the first is the default.</summary>
    public enum AqmPneumaticCalculationType
    {
        PressurePressure,
        InletSplitPressure,
        InletSplitFlow,
        FlowFlow,
        FlowPressure,
        PressureFlow,
        PressureFlowEPC,
    }

    public enum AqmZoneId
    {
        Trap = ZONE_INDEX.Trap,
        Column1 = ZONE_INDEX.Column1,
    }

    public struct AqmPneumaticDimensions
    {
        public double Length_cm;
        public double Diameter_cm;
        public double FilmThickness_cm;
    }

    public class AqmRampLine
    {
        public double Rate;
        public double FinalValue;
        public double HoldTime;
    }

    public class AqmRamp
    {
        public double InitialValue;
        public double InitialTime;
        public double PostRunTime;
        public double PostRunValue;
        public bool ZoneOn;
        public AqmRampLine[] Table = new AqmRampLine[(int)ThermalAlgorithm.RampLineCount.RampLineCount];
    }

    /// <summary>
    /// One ramp per zone, in the order of the zone ids 2 to 18; a zone's temperature is its ramp's
    /// InitialValue in kelvin.
    /// </summary>
    public class AqmThermalParameters
    {
        public AqmRamp InletPRT;
        public AqmRamp Inlet;
        public AqmRamp Trap;
        public AqmRamp Little_Bus;
        public AqmRamp Main_Bus;
        public AqmRamp Column_Connector1;
        public AqmRamp Column_Connector2;
        public AqmRamp Oven;
        public AqmRamp D1_Tail;
        public AqmRamp D1_Heater;
        public AqmRamp FPD_Emission_Block;
        public AqmRamp D2_Tail;
        public AqmRamp MSD_Bus;
        public AqmRamp D2_Heater;
        public AqmRamp MSD_Transfer;
        public AqmRamp D2_Bus;
        public AqmRamp GSV_LSV_Aux;
    }

    public interface IThermalCalculationsHelper
    {
        /// <summary>The thermal parameters a calculation starts from.</summary>
        AqmThermalParameters GetThermalParameters();
    }

    public interface IFlowCalculationsHelper
    {
        /// <summary>
        /// Solves the segment table for one calculation. Setpoints and results are indexed by the
        /// FLOW_CALCULATION slots (pressures microbar absolute, flows mL/min at 25 C and 1 atm);
        /// the zone temperatures are the ramps' initial values; slot 16 is set to the column inlet's
        /// pressure for every solver. Returns the solver's answer.
        /// </summary>
        bool Calculate(AqmPneumaticCalculationType calculation, AqmGasType gas, AqmThermalParameters thermal,
            double[] setpoints, out double[] results, out double columnVelocity);
    }
}

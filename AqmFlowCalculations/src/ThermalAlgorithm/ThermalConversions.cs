namespace ThermalAlgorithm
{
    /// <summary>
    /// An unmanaged structure to transfer to and from the managed structure
    /// for an Aqm ramp line
    /// </summary>
    public struct AqmRampLine
    {
        /// <summary>
        /// The rate at which to ramp (degrees/minute)
        /// </summary>
        public double Rate;
        /// <summary>
        /// The final temperature of the ramp
        /// </summary>
        public double FinalValue;
        /// <summary>
        /// The time to hold the final value
        /// </summary>
        public double HoldTime; // minutes
    }
    /// <summary>
    /// The number of ramplines in an AqmRamp
    /// </summary>
    public enum RampLineCount
    {
        /// <summary>
        /// 20 RampLines
        /// </summary>
        RampLineCount = 20
    }

    /// <summary>
    /// An unmanaged structure to interop between Aqm managed and unmanaged code.
    /// </summary>
    public unsafe struct Ramp
    {
        /// <summary>
        /// The temperature of the zone to initialize to.
        /// </summary>
        public double InitialValue;
        /// <summary>
        /// The amount of time to hold the zone at the "InitialValue"
        /// </summary>
        public double InitialTime;
        /// <summary>
        /// The amount of time to spend ramping to the PostRunValue at the end of the run.
        /// </summary>
        public double PostRunTime;
        /// <summary>
        /// The temperature at which the zone should be after the run.
        /// </summary>
        public double PostRunValue;
        /// <summary>
        /// Non-zero when the zone is controlled at its specified ramps; zero when the zone is off.
        /// </summary>
        public byte ZoneOn; // true during ramps, false if off
        /// <summary>
        /// An array of RampLines.
        /// </summary>
        public fixed double Table[((int)RampLineCount.RampLineCount) * 3];
    }

    /// <summary>
    /// An array of 17 ramps - one for each zone
    /// </summary>
    public struct AqmThermalParameters
    {
        /// <summary>
        /// Seventeen Ramp fields in declaration order; native code that reads this struct depends
        /// on the order and count staying the same.
        /// </summary>
        public Ramp InletPRT;
        public Ramp Inlet;
        public Ramp Trap;
        public Ramp Little_Bus;
        public Ramp Main_Bus;
        public Ramp Column_Connector1;
        public Ramp Column_Connector2;
        public Ramp Oven;
        /// <summary>
        /// The D1 and D2 fields are not grouped together, so keep this order rather than sorting
        /// it.
        /// </summary>
        public Ramp D1_Tail;
        public Ramp D1_Heater;
        public Ramp FPD_Emission_Block;
        public Ramp D2_Tail;
        public Ramp MSD_Bus;
        public Ramp D2_Heater;
        public Ramp MSD_Transfer;
        public Ramp D2_Bus;
        public Ramp GSV_LSV_Aux;
    }
}

using System;
using System.Collections.Generic;
using Agilent.Analytical.Aqm.FlowCalculations;

namespace GC_Calculator_Tools
{
    /// <summary>The carrier gases that the viscosity fits cover, in the order of GAS_TYPE.</summary>
    public enum GasType
    {
        Nitrogen,
        Hydrogen,
        Helium,
        ArgonMethane,
        Argon,
    }

    /// <summary>The inlet mode: split values exist in the splitter only in Split.</summary>
    public enum Mode
    {
        Split,
        Splitless,
    }

    public enum PoutFixedType
    {
        Vacuum,
        One,
        Other,
    }

    public class PoutFixedComboBoxItem
    {
        public PoutFixedType Item { get; private set; }
        private readonly string text;

        public PoutFixedComboBoxItem(PoutFixedType item, string text)
        {
            Item = item;
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }

    /// <summary>
    /// An oven program: initial temperature (°C) and time (min), then ramps of rate (°C/min),
    /// final temperature (°C) and hold (min); a zero rate ends it.
    /// </summary>
    [Serializable]
    public class RampProgram
    {
        public double InitialValue { get; set; }
        public double InitialTime { get; set; }
        public List<AqmRampLine> Ramps { get; private set; }

        public RampProgram()
        {
            Ramps = new List<AqmRampLine>();
        }

        public double TotalRampTime()
        {
            double time = InitialTime, temperature = InitialValue;
            foreach (AqmRampLine ramp in Ramps)
            {
                if (ramp.Rate == 0)
                    break;
                time += Math.Abs(ramp.FinalValue - temperature) / ramp.Rate + ramp.HoldTime;
                temperature = ramp.FinalValue;
            }
            return time;
        }
    }
}

// Stand-in for the shared UI library's pressure units.
using System.Globalization;

namespace Agilent.Analytical.UIShared
{
    public enum UnitsTypes
    {
        Pressure,
    }

    /// <summary>The display units the calculators share.</summary>
    public static class Notifier
    {
        public static Units.EPressureUnits CurrentUnits { get; set; }
    }

    public class Units
    {
        /// <summary>Psi per microbar (raw pressure unit): 1 microbar is 0.1 Pa, 1 psi 6894.757 Pa.</summary>
        public const double MicroBarToPsi = 0.1 / 6894.757293168;

        /// <summary>In the order of ElimRateCalc's unit indexes: kPa 0, psi 1, bar 2.</summary>
        public enum EPressureUnits
        {
            kPa,
            psi,
            bar,
        }

        /// <summary>Raw (microbar) per unit of each EPressureUnits, and the decimals shown.</summary>
        private static readonly double[] RawPerUnit = { 1e4, 1 / MicroBarToPsi, 1e6 };
        private static readonly string[] Formats = { "F2", "F2", "F4" };

        /// <summary>A raw value as text in Notifier.CurrentUnits, with the unit's name when withUnits.</summary>
        public static string RawToFormat(double raw, UnitsTypes type, bool withUnits)
        {
            int units = (int)Notifier.CurrentUnits;
            string text = (raw / RawPerUnit[units]).ToString(Formats[units], CultureInfo.CurrentCulture);
            return withUnits ? text + " " + Notifier.CurrentUnits : text;
        }

        /// <summary>Text in Notifier.CurrentUnits as a raw value; false when it is not a number.</summary>
        public static bool FormatToRaw(string text, UnitsTypes type, out double raw)
        {
            bool parsed = double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out raw);
            raw *= RawPerUnit[(int)Notifier.CurrentUnits];
            return parsed;
        }
    }
}

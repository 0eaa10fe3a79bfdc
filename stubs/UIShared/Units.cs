// Stand-in for the shared UI library's pressure units.
namespace Agilent.Analytical.UIShared
{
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
    }
}

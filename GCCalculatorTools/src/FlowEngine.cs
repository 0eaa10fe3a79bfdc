using System;

namespace GC_Calculator_Tools
{
    /// <summary>
    /// The calculators' flow engine: compressible Poiseuille flow through an open tube, with the
    /// flow-calculation library's viscosity fits and flow constant. Pressures are raw (microbar),
    /// gauge unless named absolute; flows are mL/min at 25 °C and 1 atm.
    /// </summary>
    public static class FlowEngine
    {
        /// <summary>0 °C in kelvin.</summary>
        public const double TK = 273.15;

        /// <summary>One atmosphere in raw units.</summary>
        public const double PNTP = 1013250;

        /// <summary>A column: L in m, D and t in µm, T in °C.</summary>
        [Serializable]
        public struct COPP
        {
            public double L;
            public double D;
            public double t;
            public double T;
            public GasType gas;
        }

        /// <summary>The open bore's radius in cm: half the diameter less the film.</summary>
        private static double Bore(COPP column)
        {
            return column.D / 2e4 - column.t / 1e4;
        }

        /// <summary>Viscosity times temperature times L/r^4, as Module.FlowResistance.</summary>
        private static double Resistance(COPP column)
        {
            double T = column.T + TK, r = Bore(column);
            return Module.Nu(T, (GAS_TYPE)column.gas) * T * column.L * 100 / (r * r * r * r);
        }

        /// <summary>The outlet velocity (cm/s) times the absolute outlet pressure, for a flow.</summary>
        private static double OutletFlux(double flow, COPP column)
        {
            double r = Bore(column);
            return flow * PNTP * ((column.T + TK) / 298.15) / (60 * Math.PI * r * r);
        }

        public static double Phase_Ratio(COPP column)
        {
            return column.D / (4 * column.t);
        }

        public static double FilmGivenPhase_Ratio(double D, double phaseRatio)
        {
            return D / (4 * phaseRatio);
        }

        public static double ColumnFlow(double pin, double pout, COPP column)
        {
            double pi = pin + PNTP, po = pout + PNTP;
            return (pi * pi - po * po) * Module.FlowConstant / Resistance(column);
        }

        public static double ColumnPressure(double flow, double pout, COPP column)
        {
            double po = pout + PNTP;
            return Math.Sqrt(po * po + flow * Resistance(column) / Module.FlowConstant) - PNTP;
        }

        public static double OutletVelocity(double pin, double pout, COPP column)
        {
            return OutletFlux(ColumnFlow(pin, pout, column), column) / (pout + PNTP);
        }

        /// <summary>
        /// The average linear velocity (cm/s): the outlet velocity times the compressibility factor
        /// 1.5 (P^2 - 1) / (P^3 - 1), written so that a vacuum outlet is allowed.
        /// </summary>
        public static double ColumnVelocity(double pin, double pout, COPP column)
        {
            double pi = pin + PNTP, po = pout + PNTP;
            if (pi <= po)
                return 0;
            return 1.5 * OutletFlux(ColumnFlow(pin, pout, column), column) * (pi * pi - po * po) / (pi * pi * pi - po * po * po);
        }

        public static double PressureFromVelocity(double velocity, double pout, double T, double L, double D, double t, GasType gas)
        {
            COPP column = new COPP { L = L, D = D, t = t, T = T, gas = gas };
            return Solve(pin => ColumnVelocity(pin, pout, column), velocity, pout, 2 * PNTP);
        }

        /// <summary>Hold-up time in minutes for an average velocity in cm/s and a length in m.</summary>
        public static double HoldupTime(double velocity, double L)
        {
            return L * 100 / velocity / 60;
        }

        /// <summary>
        /// The flow that gives the hold-up time through the columns in series, the last one ending
        /// at pout; also each column's inlet pressure and hold-up at that flow.
        /// </summary>
        public static double CompoundColumnHoldup(double holdup, double pout, GasType gas, COPP[] columns, out double[] inletPressures, out double[] holdups)
        {
            double[] pressures = new double[columns.Length], times = new double[columns.Length];
            Func<double, double> speed = flow =>
            {
                double p = pout, total = 0;
                for (int i = columns.Length - 1; i >= 0; i--)
                {
                    COPP column = columns[i];
                    column.gas = gas;
                    pressures[i] = ColumnPressure(flow, p, column);
                    times[i] = HoldupTime(ColumnVelocity(pressures[i], p, column), column.L);
                    total += times[i];
                    p = pressures[i];
                }
                return 1 / total;
            };
            double result = Solve(speed, 1 / holdup, 0, 1);
            speed(result);
            inletPressures = pressures;
            holdups = times;
            return result;
        }

        /// <summary>Bisection for the x at or above low where the rising f(x) reaches target.</summary>
        private static double Solve(Func<double, double> f, double target, double low, double step)
        {
            double high = low + step;
            for (int i = 0; i < 200 && f(high) < target; i++)
                high += step *= 2;
            for (int i = 0; i < 200; i++)
            {
                double middle = (low + high) / 2;
                if (f(middle) < target)
                    low = middle;
                else
                    high = middle;
            }
            return (low + high) / 2;
        }
    }
}

namespace GC_Calculator_Tools
{
    /// <summary>The calculators' flow engine.</summary>
    public static class FlowEngine
    {
        /// <summary>0 °C in kelvin.</summary>
        public const double TK = 273.15;
    }
}

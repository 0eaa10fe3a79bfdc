using ThermalAlgorithm;

internal partial class Module
{
    /// <summary>
    /// An empty ramp: the zone off at ambient temperature (298.15 K), with no ramp lines.
    /// </summary>
    internal unsafe static Ramp* ConstructRamp(Ramp* r)
    {
        r->InitialValue = 298.15;
        r->PostRunValue = 298.15;
        r->ZoneOn = 0;
        Init(r);
        return r;
    }
}

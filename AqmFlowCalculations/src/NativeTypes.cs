using System.Runtime.InteropServices;

// The native structures and enumerations that Module reads and writes. Module addresses
// PNEUMATIC_SEGMENT by byte offset, so its layout is fixed here to the offsets Module's comments
// give.

/// <summary>
/// A zone's id indexes TEMPERATURES. Ids 2 to 18 follow the seventeen ramps of
/// AqmThermalParameters in declaration order, so Trap is 4 and the oven, where the columns are
/// heated, is 9.
/// </summary>
public enum ZONE_INDEX
{
    Trap = 4,
    Column1 = 9,
}

/// <summary>
/// The five resistances every solver takes, R1 to R5; the first segment with an unknown group ends
/// a table.
/// </summary>
public enum PNEUMATIC_GROUP
{
    PNEUMATIC_GROUP_UNKNOWN = 0,
    PNEUMATIC_GROUP_SOURCE = 1,
    PNEUMATIC_GROUP_TRANSFER = 2,
    PNEUMATIC_GROUP_OUTLET1 = 3,
    PNEUMATIC_GROUP_OUTLET2 = 4,
    PNEUMATIC_GROUP_PURGE = 5,
}

public enum PNEUMATIC_SUBGROUP
{
    All = 0,
    Trap,
    Column1,
    Column2,
}

/// <summary>
/// The gases Module.Nu has fits for; any other value takes its default fit, which is hydrogen's.
/// </summary>
public enum GAS_TYPE
{
    Nitrogen,
    Hydrogen,
    Helium,
    ArgonMethane,
    Argon,
}

[StructLayout(LayoutKind.Explicit, Size = 56)]
internal struct PNEUMATIC_SEGMENT
{
    [FieldOffset(0)] public uint name;
    /// <summary>The dimension factor L/r^4.</summary>
    [FieldOffset(8)] public double l_over_r4;
    [FieldOffset(16)] public double cross_section;
    [FieldOffset(24)] public double length_cm;
    [FieldOffset(32)] public double volume;
    [FieldOffset(40)] public ZONE_INDEX zone_id;
    [FieldOffset(44)] public PNEUMATIC_GROUP group;
    [FieldOffset(48)] public PNEUMATIC_SUBGROUP subgroup;
}

internal unsafe struct PNEUMATIC_SEGMENT_ARRAY
{
    public const int Count = 20;
    public fixed byte segments[Count * 56];
}

internal struct PNEUMATIC_SEGMENT_REF
{
    public Agilent.Analytical.Aqm.FlowCalculations.AqmPneumaticDimensions dimensions;
}

/// <summary>Zone temperatures in kelvin, indexed by zone id.</summary>
internal unsafe struct TEMPERATURES
{
    public fixed double kelvin[19];
}

/// <summary>
/// Setpoints and results by slot: 0 source pressure, 1 source flow, 4 purge pressure, 5 column
/// flow, 9 and 12 outlet pressures, 10 and 13 outlet flows, 15 purge flow, 16 and 17 the pressures
/// before and after R2, 31 and 32 a reference squared pressure and the resistance from it.
/// Pressures are microbar absolute.
/// </summary>
internal unsafe struct FLOW_CALCULATION
{
    public const int Count = 33;
    public fixed double slots[Count];
}

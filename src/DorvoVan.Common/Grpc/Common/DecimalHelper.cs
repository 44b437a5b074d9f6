namespace DorvoVan.Grpc.Common;

/// <summary>
/// Builds a decimal from the units/nanos pair of a gRPC decimal message:
/// value = units + nanos / 1,000,000,000 (e.g. units 1, nanos 500,000,000 is 1.5). Both parts
/// carry the sign of the value.
/// </summary>
public static class DecimalHelper
{
    private const decimal NanoFactor = 1_000_000_000;

    public static decimal CreateDecimal(long units, int nanos) => units + nanos / NanoFactor;

    public static decimal CreateDecimal(ref long units, ref int nanos) => CreateDecimal(units, nanos);

    /// <summary>
    /// With <paramref name="normalize"/>, whole units held in nanos are first moved into units,
    /// so nanos ends within ±999,999,999; the sum is the same either way.
    /// </summary>
    public static decimal CreateDecimal(ref long units, ref long nanos, bool normalize)
    {
        if (normalize)
        {
            units += nanos / (long)NanoFactor;
            nanos %= (long)NanoFactor;
        }

        return units + nanos / NanoFactor;
    }
}

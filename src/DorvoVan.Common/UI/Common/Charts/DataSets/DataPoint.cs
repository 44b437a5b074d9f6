namespace DorvoVan.UI.Common.Charts.DataSets;

/// <summary>
/// A chart point: X is a Unix time in milliseconds, Y the value (null leaves a gap).
/// </summary>
public record DataPoint
{
    public long X { get; init; }

    public double? Y { get; init; }
}

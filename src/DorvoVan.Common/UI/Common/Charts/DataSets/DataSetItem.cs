namespace DorvoVan.UI.Common.Charts.DataSets;

/// <summary>
/// One Chart.js line series; Id names the series so it can be replaced on reload.
/// </summary>
public record DataSetItem
{
    public string Id { get; init; } = string.Empty;

    public IList<DataPoint> Data { get; init; } = [];

    public string? BorderColor { get; init; }

    public string? BackgroundColor { get; init; }

    public string[]? BorderDash { get; init; }

    public string? Fill { get; init; }

    public double Tension { get; init; }

    public bool Interpolate { get; init; }

    public bool ShowLine { get; init; }
}

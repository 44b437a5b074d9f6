namespace DorvoVan.UI.Common.Charts.DataSets;

/// <summary>
/// Chart data handed to Chart.js; serialised with camel-case names, so "datasets".
/// </summary>
public record Data
{
    public IEnumerable<DataSetItem> Datasets { get; init; } = [];
}

namespace DorvoVan.Messaging.ReportService.AssetHoldings;

/// <summary>
/// Sent when the asset holdings have been generated; SequenceId grows with every generation.
/// </summary>
public class AssetHoldingsGenerated
{
    public int SequenceId { get; set; }
}

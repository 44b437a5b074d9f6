namespace DorvoVan.Messaging.ReportService.AssetHoldings;

/// <summary>
/// Sent when generating the asset holdings failed; SequenceId grows with every generation.
/// </summary>
public class AssetHoldingsGenerationFailed
{
    public int SequenceId { get; set; }
}

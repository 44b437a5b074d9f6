namespace DorvoVan.Messaging.ReportService.AssetHoldings;

/// <summary>
/// Sent when generating the asset holdings has started; SequenceId grows with every generation.
/// </summary>
public class AssetHoldingsGenerationInProgress
{
    public int SequenceId { get; set; }
}

namespace DorvoVan.Messaging.ReportService;

/// <summary>
/// Sent when the cost basis time series has been recalculated.
/// </summary>
public class CostBasisTimeSeriesUpdated
{
}

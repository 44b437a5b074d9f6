namespace DorvoVan.Messaging.TransactionsService.Features.PortfolioTracking;

/// <summary>
/// Sent when the portfolio market value time series has been recalculated.
/// </summary>
public class MarketValueTimeSeriesUpdated
{
}

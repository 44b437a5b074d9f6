namespace DorvoVan.Messaging.TransactionsService.Features.Import.Shared.IndeterminateTickers;

/// <summary>
/// Payload of the indeterminate-tickers import feature: ticker symbols that match several assets.
/// </summary>
public class Context
{
    public IReadOnlyList<SharedSymbolOption> SharedSymbolOptions { get; set; } = [];
}

/// <summary>
/// One ticker symbol and the ids of the assets that share it.
/// </summary>
public class SharedSymbolOption
{
    public string TickerSymbol { get; set; } = string.Empty;

    public IReadOnlyList<string> AssetIds { get; set; } = [];
}

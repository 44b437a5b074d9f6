namespace DorvoVan.Messaging.TransactionsService.Features.Import.Shared.IndeterminateTickers;

/// <summary>
/// The asset chosen (or skipped) for each ticker symbol.
/// </summary>
public record Result(IReadOnlyList<AssetSelection> SelectedAssets, bool Cancelled = false);

public record AssetSelection(string TickerSymbol, string? AssetId, bool Skip);

using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Review.Core.Actions.SetMissingHistoricalPrice;

public record SetMissingHistoricalPriceAction;

/// <summary>
/// Callers await Result to learn the outcome. Each asset id pairs with its price as a string value.
/// </summary>
public record SetMissingHistoricalPriceRequestAction : IActionResult<bool>
{
    public long TransactionId { get; init; }
    public ICollection<(string assetId, string historicalPrice)> HistoricalPrices { get; init; } = new List<(string assetId, string historicalPrice)>();
    public TaskCompletionSource<bool> Result { get; init; } = new();
}

public record SetMissingHistoricalPriceRequestFailedAction;

using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Review.Core.Actions.SetMissingHistoricalPrice;

public record SetMissingHistoricalPriceAction;

/// <summary>
/// Callers await Result to learn the outcome. Each currency pairs with its price as a string value.
/// </summary>
public record SetMissingHistoricalPriceRequestAction : IActionResult<bool>
{
    public long TransactionId { get; init; }
    public ICollection<(string Currency, string Value)> HistoricalPrices { get; init; } = new List<(string Currency, string Value)>();
    public TaskCompletionSource<bool> Result { get; init; } = new();
}

public record SetMissingHistoricalPriceRequestFailedAction;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal;

/// <summary>
/// Price source ids a price item carries (TPriceItem.Source, sent as PriceSourceReference.Identifier).
/// Unknown is the default of a price item nobody has priced yet.
/// </summary>
public enum PriceSourceEnum
{
    Unknown = 0,
}

/// <summary>
/// Sources of off-chain asset quotes; User marks a price the user typed in as an override.
/// </summary>
public enum OffChainAssetQuoteSource
{
    User = 1,
}

/*
 * Signals that fetching missing price assets failed; carries no data.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingPricesAssets;

public record LoadMissingPricesAssetsActionRequestFailed;

/*
 * Empty request record with no members; only its type is meaningful.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingPricesAssets;

public record LoadMissingPricesAssetsActionRequest
{
}

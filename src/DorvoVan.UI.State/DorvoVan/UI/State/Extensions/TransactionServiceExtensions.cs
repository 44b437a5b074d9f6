/*
 * Fetches an individual's import tokens limited to the states in Constants.ActiveStates, each cast
 * to ImportState. A null platformAccountId is passed to the client unchanged.
 */
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Messaging.Import;

namespace DorvoVan.UI.State.Extensions;

public static class TransactionServiceExtensions
{
    public static Task<ICollection<ImportToken>> GetActiveImportTokensAsync(
        this TransactionsServiceClient client,
        Guid individualId,
        Guid? platformAccountId = null)
    {
        var activeStates = Constants.ActiveStates.Select(o => (ImportState) o);

        return client.GetImportTokensAsync(individualId, platformAccountId, activeStates);
    }
}

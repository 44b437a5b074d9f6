/*
 * Resolves a remote classification reference to one of the known local classifications by matching
 * its identifier against Classifications.All.
 */
using ApiClient = DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.TransactionModel;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

public class ClassificationAdapter : IAdapter<Classification, ApiClient.ClassificationReference>
{
    /// <summary>
    /// SingleOrDefault throws if two classifications share the identifier. When nothing matches,
    /// the null falls through to an exception that names the unknown id.
    /// </summary>
    public Classification ToLocal(ApiClient.ClassificationReference remote)
        => Classifications.All.SingleOrDefault(c => c.Value == remote.Identifier)
           ?? throw new Exception($"Unable to adapt classification with id '{remote.Identifier}'");

    public ApiClient.ClassificationReference ToRemote(Classification local)
        => throw new NotImplementedException();
}

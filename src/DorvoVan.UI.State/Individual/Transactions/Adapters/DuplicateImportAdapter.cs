/*
 * Maps a remote duplicate-import record to the local one, keeping the platform account id and
 * collecting the import detail ids into an immutable set.
 */
using ApiClient = DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

public class DuplicateImportAdapter : IAdapter<DuplicateImport, ApiClient.DuplicateImport>
{
    /// <summary>
    /// Repeated import detail ids collapse into a single set entry. If a null account id ever
    /// reached this point, reading .Value would throw InvalidOperationException.
    /// </summary>
    public DuplicateImport ToLocal(ApiClient.DuplicateImport remote)
        => new()
           {
               PlatformAccountId = remote.PlatformAccountId.Value, //filtering out null in the parent, so OK to use .Value
               ImportDetailIds = remote.ImportDetailIds.ToImmutableHashSet()
           };

    public ApiClient.DuplicateImport ToRemote(DuplicateImport local)
        => throw new NotImplementedException();
}

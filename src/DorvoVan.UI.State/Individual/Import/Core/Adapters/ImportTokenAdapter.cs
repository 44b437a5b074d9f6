/*
 * Builds the local ImportToken from the transactions-service type of the same name, with aliases
 * keeping the two apart. The method is translated through the injected method adapter, and the
 * other fields are copied.
 */
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using ImportMethod = DorvoVan.UI.API.Clients.TransactionsService.ImportMethod;
using ImportToken = DorvoVan.UI.State.Features.Individual.Import.Core.Models.ImportToken;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Adapters;

public class ImportTokenAdapter : IAdapter<ImportToken, API.Clients.TransactionsService.ImportToken>
{
    private readonly IAdapter<ImportMethodType, ImportMethod> _importMethodAdapter;

    public ImportTokenAdapter(IAdapter<ImportMethodType, ImportMethod> importMethodAdapter)
    {
        _importMethodAdapter = importMethodAdapter;
    }

    public ImportToken ToLocal(API.Clients.TransactionsService.ImportToken remote)
    {
        // State is converted by a numeric cast to the messaging ImportState enum, not by matching
        // names, so both enums must keep the same underlying values. Method is passed straight to
        // ToLocal, so unlike in ImportDetail it is not nullable here.
        return new ImportToken
        {
            Id = remote.Id,
            PlatformAccountId = remote.PlatformAccountId,
            ImportMethod = _importMethodAdapter.ToLocal(remote.Method),
            State = (Messaging.TransactionsService.Enums.ImportState)remote.State,
            Version = remote.Version,
            LocalizedMessage = remote.LocalizedMessage,
            Updated = remote.Updated
        };
    }
}

/*
 * Translates import methods in both directions between the transactions-service enum and the local
 * ImportMethodType. The six known members map to each other by name, with Api and API differing
 * only in letter case. The two directions handle unmatched values differently.
 */
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using ImportMethod = DorvoVan.UI.API.Clients.TransactionsService.ImportMethod;
using ImportMethodType = DorvoVan.UI.State.Features.Individual.Import.Core.Enums.ImportMethodType;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Adapters;

public class ImportMethodAdapter : IAdapter<ImportMethodType, ImportMethod>
{
    public ImportMethodType ToLocal(ImportMethod remote)
    {
        // Any remote value outside the six listed ones falls back to Unknown instead of throwing.
        return remote switch
        {
            ImportMethod.File => ImportMethodType.File,
            ImportMethod.Api => ImportMethodType.API,
            ImportMethod.OAuth => ImportMethodType.OAuth,
            ImportMethod.Blockchain => ImportMethodType.Blockchain,
            ImportMethod.Partner => ImportMethodType.Partner,
            ImportMethod.Manual => ImportMethodType.Manual,
            _ => ImportMethodType.Unknown
        };
    }

    public ImportMethod ToRemote(ImportMethodType local)
    {
        // Unknown, or any other unlisted local value, has no remote equivalent and throws
        // ArgumentOutOfRangeException. So a remote method that ToLocal turned into Unknown cannot
        // be converted back.
        return local switch
        {
            ImportMethodType.File => ImportMethod.File,
            ImportMethodType.API => ImportMethod.Api,
            ImportMethodType.OAuth => ImportMethod.OAuth,
            ImportMethodType.Blockchain => ImportMethod.Blockchain,
            ImportMethodType.Partner => ImportMethod.Partner,
            ImportMethodType.Manual => ImportMethod.Manual,
            _ => throw new ArgumentOutOfRangeException(nameof(local), local, null)
        };
    }
}

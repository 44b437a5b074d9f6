/*
 * Converts a transactions-service ImportDetail into the local ImportHistory. Translation of the
 * import method is handed to the injected method adapter, and the other fields are copied or
 * regrouped.
 */
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Structs;
using ImportMethod = DorvoVan.UI.API.Clients.TransactionsService.ImportMethod;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Adapters;

public class ImportHistoryAdapter : IAdapter<ImportHistory, ImportDetail>
{
    private readonly IAdapter<ImportMethodType, ImportMethod> _importMethodAdapter;

    public ImportHistoryAdapter(IAdapter<ImportMethodType, ImportMethod> importMethodAdapter)
    {
        _importMethodAdapter = importMethodAdapter;
    }

    public ImportHistory ToLocal(ImportDetail remote)
    {
        // A missing PlatformAccountId becomes Guid.Empty. Method must have a value, or reading
        // Value throws InvalidOperationException. The three counts go into Counts in trade,
        // incoming, outgoing order.
        return new ImportHistory
        {
            Id = remote.Id,
            AccountId = remote.PlatformAccountId ?? Guid.Empty,
            Date = remote.Created,
            ImportMethodType = _importMethodAdapter.ToLocal(remote.Method!.Value),
            Name = remote.DisplayName,
            Counts = new Counts(remote.TradeCount, remote.IncomingTxCount, remote.OutgoingTxCount),
            TransactionCount = remote.TransactionCount
        };
    }
}

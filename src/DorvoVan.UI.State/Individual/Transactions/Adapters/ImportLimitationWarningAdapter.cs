/*
 * Converts an import-limitation warning from the transactions service into the local model,
 * keeping its message and help guide link as given.
 */
using ApiClient = DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

public class ImportLimitationWarningAdapter : IAdapter<ImportLimitationWarning, ApiClient.ImportLimitationWarning> 
{
    private readonly IAdapter<DisplayType, ApiClient.WarningSeverity> _severityAdapter;

    public ImportLimitationWarningAdapter(IAdapter<DisplayType, ApiClient.WarningSeverity> severityAdapter)
    {
        _severityAdapter        = severityAdapter;
    }

    /// <summary>
    /// The Id joins display name and message with no separator, so "Exchange" and "Limit hit" give
    /// "ExchangeLimit hit", and warnings with the same pair share an id. Severity is cast by
    /// numeric value, while DisplayType comes from the injected adapter.
    /// </summary>
    public ImportLimitationWarning ToLocal(ApiClient.ImportLimitationWarning remote)
        => new()
           {
               Severity = (Enums.WarningSeverity)remote.Severity,
               DisplayType = _severityAdapter.ToLocal(remote.Severity),
               DisplayName = remote.DisplayName,
               Message = remote.Message,
               HelpGuideUrl = remote.HelpGuideUrl,
               Id = $"{remote.DisplayName}{remote.Message}"
           };

    /// <summary>
    /// Not supported; every call throws.
    /// </summary>
    public ApiClient.ImportLimitationWarning ToRemote(ImportLimitationWarning local)
        => throw new NotImplementedException();
}

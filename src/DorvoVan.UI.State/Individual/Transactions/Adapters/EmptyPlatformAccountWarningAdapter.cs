/*
 * Maps an empty-platform-account warning from the transactions service onto the local model. It
 * copies the display name and account id and builds an id from them. Severity is set in two ways:
 * a numeric cast gives Severity, and the injected severity adapter gives DisplayType.
 */
using ApiClient = DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

public class EmptyPlatformAccountWarningAdapter : IAdapter<EmptyPlatformAccountWarning, ApiClient.EmptyPlatformAccountWarning> 
{
    /// <summary>
    /// The only dependency, set once in the constructor and used solely for DisplayType.
    /// </summary>
    private readonly IAdapter<DisplayType, ApiClient.WarningSeverity> _severityAdapter;

    public EmptyPlatformAccountWarningAdapter(IAdapter<DisplayType, ApiClient.WarningSeverity> severityAdapter)
    {
        _severityAdapter        = severityAdapter;
    }

    /// <summary>
    /// Display name and account id are concatenated with no separator, e.g. "Wallet" and 12 give
    /// "Wallet12", which "Wallet1" and 2 would also give.
    /// </summary>
    public EmptyPlatformAccountWarning ToLocal(ApiClient.EmptyPlatformAccountWarning remote)
        => new()
           {
               Severity = (Enums.WarningSeverity)remote.Severity,
               DisplayType = _severityAdapter.ToLocal(remote.Severity),
               DisplayName = remote.DisplayName,
               PlatformAccountId = remote.PlatformAccountId,
               Id = $"{remote.DisplayName}{remote.PlatformAccountId.ToString()}" 
           };

    /// <summary>
    /// Not supported; any call throws, so callers may use only ToLocal.
    /// </summary>
    public ApiClient.EmptyPlatformAccountWarning ToRemote(EmptyPlatformAccountWarning local)
        => throw new NotImplementedException();
}

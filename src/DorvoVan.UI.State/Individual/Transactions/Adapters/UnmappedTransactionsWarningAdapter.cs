/*
 * Turns warnings from the transactions service into local warning models. The remote severity is
 * used twice: it is cast to the local severity enum, and it is passed to an injected adapter that
 * picks the display type.
 */
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DisplayType = DorvoVan.UI.Common.Enums.DisplayType;
using UnmappedTransactionsWarning = DorvoVan.UI.State.Features.Individual.Transactions.Models.UnmappedTransactionsWarning;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

/// <summary>
/// Maps backend unmapped-account warnings to display models; the mapping runs one way only, from
/// remote to local.
/// </summary>
public class UnmappedTransactionsWarningAdapter
    : IAdapter<UnmappedTransactionsWarning, API.Clients.TransactionsService.UnmappedTransactionsWarning>
{
    /// <summary>
    /// Only this adapter's ToLocal is called, so the display type for each severity is decided
    /// entirely by it.
    /// </summary>
    private readonly IAdapter<DisplayType, WarningSeverity> _severityAdapter;

    public UnmappedTransactionsWarningAdapter(IAdapter<DisplayType, WarningSeverity> severityAdapter)
    {
        _severityAdapter = severityAdapter;
    }

    public UnmappedTransactionsWarning ToLocal(API.Clients.TransactionsService.UnmappedTransactionsWarning remote)
    {
        // The severity cast keeps the numeric value, so both enums must match value by value. The
        // Id joins name and account, so "Main" with "7" gives "Main7".
        return new UnmappedTransactionsWarning
        {
            Severity = (Enums.WarningSeverity)remote.Severity,
            DisplayType = _severityAdapter.ToLocal(remote.Severity),
            DisplayName = remote.DisplayName,
            PlatformAccountId = remote.PlatformAccountId,
            Id = remote.DisplayName + remote.PlatformAccountId
        };
    }

    public API.Clients.TransactionsService.UnmappedTransactionsWarning ToRemote(UnmappedTransactionsWarning local)
    {
        // Warnings are only read from the service, never sent back.
        throw new NotSupportedException();
    }
}

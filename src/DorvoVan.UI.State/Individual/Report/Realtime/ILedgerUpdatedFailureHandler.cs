/*
 * A handler tied to one ledger update type that reacts to failed ledger updates and is given a
 * Fluxor dispatcher for dispatching actions.
 */
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.Messaging.TransactionsService.Features.Ledger;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Realtime;

public interface ILedgerUpdatedFailureHandler
{
    LedgerUpdateType LedgerUpdateType { get; }
    Task OnEventReceived(LedgerUpdateFailed @event, IDispatcher dispatcher);
}

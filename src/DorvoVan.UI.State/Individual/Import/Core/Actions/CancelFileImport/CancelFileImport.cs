/*
 * Turns a per-account cancel request into a cancel of that account's active file import. The
 * effect reads the current import token state and picks the first active token whose import method
 * is File. It then dispatches a CancelImportAction carrying only that token's id. With no such
 * token nothing is dispatched and the task completes at once.
 */
using Fluxor;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.CancelImport;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.CancelFileImport;

public record CancelFileImportAction(Guid AccountId) { }

public class CancelFileImportEffect(IState<ImportTokenState> importTokenState) : Effect<CancelFileImportAction>
{
    readonly IState<ImportTokenState> _importTokenState = importTokenState;

    public override Task HandleAsync(CancelFileImportAction action, IDispatcher dispatcher)
    {
        var activeFileImportToken = _importTokenState.Value.GetActiveImportTokensForAccount(action.AccountId)
                                              .FirstOrDefault((t) => t.ImportMethod == ImportMethodType.File);

        if (activeFileImportToken != null)
        {
            dispatcher.Dispatch(new CancelImportAction()
            {
                ImportTokenIds = ImmutableHashSet.Create(activeFileImportToken.Id)
            });
        }

        return Task.CompletedTask;
    }
}

/*
 * Marks the newest import group as finished. With an empty stack the state is returned as it is.
 * Otherwise the top group is popped and pushed back with Completed set and EndDate set to local
 * time. The overview popup is shown, and SyncAllInitiated is cleared so the next token decides
 * afresh whether to start a group.
 */
using Fluxor;
using System.Linq;
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.CompleteImportGroup;

public record CompleteImportGroupAction();

public class CompleteImportGroupReducer : Reducer<ImportTokenState, CompleteImportGroupAction>
{
    public override ImportTokenState Reduce(ImportTokenState state, CompleteImportGroupAction action)
    {
        if (state.ImportGroups.Any() == false)
        {
            return state;
        }

        var importGroup = state.ImportGroups.Peek();
        return state with
        {
            ImportGroups = state.ImportGroups.Pop().Push(importGroup with
                {
                    Completed = true,
                    EndDate = System.DateTimeOffset.Now
                }),
            ImportOverviewPopupVisible = true,
            SyncAllInitiated = false
        };
    }
}

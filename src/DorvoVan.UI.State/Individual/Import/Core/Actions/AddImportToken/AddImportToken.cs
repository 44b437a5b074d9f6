/*
 * Records an import token reported by a transactions-service event into the import token state,
 * and files it under an import group. The reducer first decides whether to push a new group onto
 * the group stack. It then builds the token tagged with the top group's id and stores it both by
 * token id and in the per-account set of token ids. Each added token also hides the import
 * overview popup.
 */
using Fluxor;
using System;
using System.Linq;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Extensions;
using DorvoVan.Messaging.TransactionsService.Events;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.AddImportToken;

public record AddImportTokenAction(ImportTokenUpdated Event);

public class AddImportTokenReducer : Reducer<ImportTokenState, AddImportTokenAction>
{
    public override ImportTokenState Reduce(ImportTokenState state, AddImportTokenAction action)
    {
        // When syncing multiple accounts:
        // If no import token exists, create initial import group and import token.
        // For all subsequent import tokens across accounts, don't create new import group unless SyncAllInitiated is set again.

        IImmutableStack<ImportGroup> importGroups = state.SyncAllInitiated || !state.ActiveImportTokens.Any() || !state.ImportGroups.Any() 
            ? state.ImportGroups.Push(new ImportGroup(Guid.NewGuid())) 
            : state.ImportGroups;

        ImportToken importToken = new ImportToken()
        {
            Id = action.Event.ImportTokenId,
            PlatformAccountId = action.Event.PlatformAccountId,
            ImportMethod = action.Event.ImportMethod.ToAppImportMethodType(),
            State = action.Event.State,
            Version = action.Event.Version,
            ImportGroupId = importGroups.Peek().Id
        };

        var newState = state with
        {
            ImportOverviewPopupVisible = false,
            ImportGroups = importGroups,
            ImportTokens = state.ImportTokens.SetItem(importToken.Id, importToken)
        };

        // An account's existing set is extended rather than replaced, so a second token for the
        // same account keeps the first one, and re-adding the same id leaves the set as it was.
        newState.ImportTokensByAccount = state.ImportTokensByAccount.SetItem(importToken.PlatformAccountId,
            !state.ImportTokensByAccount.TryGetValue(importToken.PlatformAccountId, out var platformAccountImportTokens)
            ? ImmutableHashSet.Create<Guid>(importToken.Id)
            : platformAccountImportTokens.Add(importToken.Id));

        return newState;
    }
}

/*
 * Merges a pushed import-token update event into the stored token. It ignores events for tokens
 * that are not in the state and events older than the stored version.
 */
using DorvoVan.UI.State.Features.Individual.Import.Core.Extensions;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.UpdateImportToken;

public class UpdateImportTokenReducer : Reducer<ImportTokenState, UpdateImportTokenAction>
{
    public override ImportTokenState Reduce(ImportTokenState state, UpdateImportTokenAction action)
    {
        var updatedEvent = action.Event;
        if (!state.ImportTokens.TryGetValue(updatedEvent.ImportTokenId, out var importToken))
        {
            return state;
        }

        // An event with the same version as the stored token is still applied, and only a strictly
        // lower version is dropped as stale.
        if (importToken.Version > updatedEvent.Version)
        {
            return state;
        }

        // Message and transaction count keep their first value. An existing message is kept, and a
        // stored count of 0 is replaced, but a stored 12 stays 12 even if the action carries 15.
        return state with
        {
            ImportTokens = state.ImportTokens.SetItem(importToken.Id,
                importToken with
                {
                    State = updatedEvent.State,
                    ImportMethod = updatedEvent.ImportMethod.ToAppImportMethodType(),
                    Updated = DateTimeOffset.Now,
                    Version = updatedEvent.Version,
                    PlatformAccountId = updatedEvent.PlatformAccountId,
                    LocalizedMessage = importToken.LocalizedMessage ?? action.LocalizedMessage,
                    TransactionCount =
                        importToken.TransactionCount > 0
                            ? importToken.TransactionCount
                            : action.TransactionCount
                })
        };
    }
}

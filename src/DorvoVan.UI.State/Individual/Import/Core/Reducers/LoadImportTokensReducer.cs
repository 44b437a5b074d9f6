/*
 * Merges a newly loaded set of import tokens into ImportTokenState, assigns each token to an
 * import group and indexes token ids by platform account. Tokens already in state keep their
 * group, and the others join the group on top of the stack. Stored tokens and account entries are
 * updated or extended, never removed.
 */
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportTokens;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using Fluxor;
using System;
using System.Collections.Immutable;
using System.Linq;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Reducers
{
    public class LoadImportTokensReducer : Reducer<ImportTokenState, LoadImportTokensAction>
    {
        public override ImportTokenState Reduce(ImportTokenState state, LoadImportTokensAction action)
        {
            var importGroups = state.ImportGroups;
            // create import group if none exists
            if (action.ImportTokens.Any() && !state.ImportGroups.Any())
            {
                // This ensures Peek below finds a group whenever the token lambda runs; with no
                // tokens the lambda never runs.
                importGroups = state.ImportGroups.Push(new ImportGroup(Guid.NewGuid()));
            }

            var importTokens = action.ImportTokens.Select(t =>
            {
                // The copy is changed instead of the action's instance, so the action's token
                // keeps its original group id.
                var token = t with { };
                // Example: a token stored with group G keeps G, while a new token, or a stored one
                // with a null group, gets the top group's id.
                token.ImportGroupId = state.ImportTokens.ContainsKey(t.Id)
                    && state.ImportTokens[t.Id].ImportGroupId != null
                        ? state.ImportTokens[t.Id].ImportGroupId
                        : importGroups.Peek().Id;
                return token;
            });

            var tokensByAccount = state.ImportTokensByAccount;
            foreach (var importToken in action.ImportTokens)
            {
                // Ids are added to the set already held for the account, so ids from earlier loads
                // stay listed.
                tokensByAccount = tokensByAccount.SetItem(
                    importToken.PlatformAccountId,
                    tokensByAccount.TryGetValue(importToken.PlatformAccountId, out var tokens)
                        ? tokens.Add(importToken.Id)
                        : ImmutableHashSet.Create(importToken.Id));
            }
            return state with
            {
                ImportGroups = importGroups,
                ImportTokens = state.ImportTokens.SetItems(
                    importTokens.ToDictionary(t => t.Id, t => t)),
                ImportTokensByAccount = tokensByAccount
            };
        }
    }
}

/*
 * Removes every import token that belongs to one import group and rebuilds the per-account index
 * from the tokens that remain. The reducer filters ImportTokens, then regroups the survivors by
 * PlatformAccountId into fresh id sets. An account left without tokens therefore drops out of the
 * index instead of keeping an empty set.
 */
using Fluxor;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.ClearImportTokens;

public record ClearImportTokens(Guid ImportGroupId)
{
}

public class ClearImportTokensReducer : Reducer<ImportTokenState, ClearImportTokens>
{
    public override ImportTokenState Reduce(ImportTokenState state, ClearImportTokens action)
    {
        // Tokens with no group id are always kept, since null never equals the given group id.
        ImmutableDictionary<Guid, ImportToken> newImportTokens = state.ImportTokens.Where(entry => entry.Value.ImportGroupId == null || entry.Value.ImportGroupId != action.ImportGroupId)
                                                                .ToImmutableDictionary(t => t.Key, t => t.Value);

        // Built as a mutable dictionary for the loop, then frozen into an immutable one when the
        // new state is returned.
        var newImportTokensByAccount = new Dictionary<Guid, IImmutableSet<Guid>>();
        foreach (var importToken in newImportTokens.Values)
        {
            if (newImportTokensByAccount.TryGetValue(importToken.PlatformAccountId, out var existingImportGroups))
            {
                newImportTokensByAccount[importToken.PlatformAccountId] = existingImportGroups.Add(importToken.Id);
            }
            else
            {
                newImportTokensByAccount.Add(importToken.PlatformAccountId, ImmutableHashSet.Create<Guid>(importToken.Id));
            }
        }

        return state with
        {
            ImportTokens = newImportTokens,
            ImportTokensByAccount = newImportTokensByAccount.ToImmutableDictionary()
        };
    }
}

/*
 * Defines the Fluxor state for import tokens and registers it as a feature that starts from Empty.
 * Each token is stored once, keyed by Id, and a separate map links each account Guid to a set of
 * token ids. ActiveImportTokens and GetActiveImportTokensForAccount both filter on
 * Constants.ActiveStates, and the second one first resolves ids through the account map.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Common.Messaging.Import;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Store;

public record ImportTokenState
{
    public IImmutableDictionary<Guid, ImportToken> ImportTokens { get; init; } = ImmutableDictionary<Guid, ImportToken>.Empty;
    /// <summary>
    /// Holds only token ids, which must be looked up in ImportTokens to reach the tokens
    /// themselves.
    /// </summary>
    public IImmutableDictionary<Guid, IImmutableSet<Guid>> ImportTokensByAccount { get; set; } = ImmutableDictionary<Guid, IImmutableSet<Guid>>.Empty;
    public bool ImportOverviewPopupVisible { get; init; }
    public bool SyncAllInitiated { get; init; }
    public IImmutableStack<ImportGroup> ImportGroups { get; init; } = ImmutableStack<ImportGroup>.Empty;

    /// <summary>
    /// Recomputed on every read: it scans all tokens and builds a new dictionary each time.
    /// </summary>
    public IImmutableDictionary<Guid, ImportToken> ActiveImportTokens => ImportTokens.Values
        .Where(o => Constants.ActiveStates.Contains(o.State))
        .ToImmutableDictionary(k => k.Id, v => v);
    
    public static ImportTokenState Empty => new()
    {
        ImportTokens = ImmutableDictionary<Guid, ImportToken>.Empty,
        ImportTokensByAccount = ImmutableDictionary<Guid, IImmutableSet<Guid>>.Empty,
        ImportOverviewPopupVisible = false,
        SyncAllInitiated = false,
        ImportGroups = ImmutableStack<ImportGroup>.Empty
    };
    
    /// <summary>
    /// An unknown account gives an empty list. Ids missing from ImportTokens, or tokens whose state
    /// is not active, are skipped without error. Results follow the id set's enumeration order.
    /// </summary>
    public IEnumerable<ImportToken> GetActiveImportTokensForAccount(Guid accountId)
    {
        var activeImportTokens = new List<ImportToken>();
    
        if (ImportTokensByAccount.TryGetValue(accountId, out var tokenIds))
        {
            foreach (var tokenId in tokenIds)
            {
                if (ImportTokens.TryGetValue(tokenId, out var token) 
                    && Constants.ActiveStates.Contains(token.State))
                {
                    activeImportTokens.Add(token);
                }
            }
        }

        return activeImportTokens;
    }
}

public class ImportTokenFeature : Feature<ImportTokenState>
{
    public override string GetName() => "Individual - Import Token - Core";
    protected override ImportTokenState GetInitialState() => ImportTokenState.Empty;
}

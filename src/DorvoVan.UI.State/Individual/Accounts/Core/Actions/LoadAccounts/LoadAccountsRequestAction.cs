/*
 * Requests a load of the accounts state for one individual, given the platforms map keyed by int.
 * DependsOn ties each argument to the state property it takes its value from.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Attributes;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.LoadAccounts;

public record LoadAccountsRequestAction(
    [DependsOn(nameof(Individual.Core.Store.IndividualState.IndividualId))]
    Guid IndividualId,
    [DependsOn(nameof(Global.Platforms.Store.PlatformsState.Platforms))]
    IImmutableDictionary<int, Platform> Platforms
) : ILoadAction<AccountsState>
{
    /// <summary>
    /// An init-only flag that callers can set with a with-expression on top of the two positional
    /// values.
    /// </summary>
    public bool SilentLoad { get; init; }
}

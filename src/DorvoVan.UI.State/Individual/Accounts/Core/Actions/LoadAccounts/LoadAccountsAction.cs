/*
 * Carries a loaded set of accounts and their credentials, both keyed by Guid, for a reducer to
 * apply; either map defaults to empty when not set.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Models;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.LoadAccounts;

public record LoadAccountsAction
{
    public IImmutableDictionary<Guid, Account> Accounts { get; init; } = ImmutableDictionary<Guid, Account>.Empty;
    public IImmutableDictionary<Guid, AccountCredentials> Credentials { get; init; } = ImmutableDictionary<Guid, AccountCredentials>.Empty;
}

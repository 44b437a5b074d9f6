/*
 * Carries a parent account id and the child accounts created under it, which default to an empty
 * list.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateWalletSubAccounts;

public record CreateWalletSubAccountsAction
{
	public required Guid ParentAccountId { get; init; }
	public IImmutableList<Account> ChildAccounts { get; init; } = ImmutableList<Account>.Empty;
}

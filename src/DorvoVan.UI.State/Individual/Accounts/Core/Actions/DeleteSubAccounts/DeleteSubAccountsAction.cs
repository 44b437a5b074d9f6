/*
 * Dispatched with the sub-account IDs actually deleted under a parent, both on success and on
 * partial failure.
 */
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteSubAccounts;

public record DeleteSubAccountsAction
{
    public required Guid ParentAccountId { get; init; }

    public required IImmutableList<Guid> AccountIdsToDelete { get; init; } = ImmutableList<Guid>.Empty;
}

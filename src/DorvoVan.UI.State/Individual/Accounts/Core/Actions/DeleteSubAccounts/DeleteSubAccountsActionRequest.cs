using System;
using System.Collections.Immutable;
using System.Threading.Tasks;
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteSubAccounts;

/// <summary>
/// Whoever dispatches this can await Result to learn whether the deletion succeeded. A new
/// completion source is created for each request by default.
/// </summary>
public record DeleteSubAccountsActionRequest : IActionResult<bool>
{
    // The parent account Id to delete the sub-accounts from
    public Guid ParentAccountId { get; init; } = Guid.Empty;

    // The list of account IDs to delete
    public IImmutableList<Guid> AccountIdsToDelete { get; init; } = ImmutableList<Guid>.Empty;

    public TaskCompletionSource<bool> Result { get; init; } = new();
}

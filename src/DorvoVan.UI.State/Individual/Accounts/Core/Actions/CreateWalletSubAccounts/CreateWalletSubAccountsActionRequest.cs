/*
 * Carries a request to add wallet sub-accounts under a parent account, built from new
 * blockchain-address pairs or from existing wallet ids.
 */
using DorvoVan.UI.State.Abstractions;
using System.Collections.Immutable;
using System.Threading.Tasks;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateWalletSubAccounts;

public record CreateWalletSubAccountsActionRequest : IActionResult<bool>
{
    public Guid ParentAccountId { get; init; }

    public IImmutableList<(int blockchainId, string address)> NewWallets { get; init; } = ImmutableList<(int blockchainId, string address)>.Empty;

    public IImmutableList<Guid> SyncWallets { get; init; } = ImmutableList<Guid>.Empty;

    public DateTimeOffset? ImportStartDate { get; init; }

    /// <summary>
    /// A new completion source is created for each instance, so a dispatcher can await the boolean
    /// outcome of this request.
    /// </summary>
    public TaskCompletionSource<bool> Result { get; init; } = new();
}

/*
 * Holds one immutable snapshot of portfolio holdings state: a window of entries starting at
 * StartIndex with ItemCount items out of TotalItemCount, its loading status, live report versions,
 * and the selected account and asset. Instances are ordered by SequenceId. The selected account is
 * resolved against a separate accounts state.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Models;

public record AssetHoldings : IComparable<AssetHoldings>, ILoadable
{
    public const int InitialItemCount = 10;
    public const int PageSize = 25;

    /// <summary>
    /// Selecting this option loads the portfolio for all accounts owned by the user
    /// </summary>
    public static readonly Guid AllAccountsOption = Guid.Empty;

    public LoadingValue LoadingValue { get; init; } = new();

    public int StartIndex { get; init; }

    public int ItemCount { get; init; } = InitialItemCount;

    public DateTimeOffset? UpdateAtUtc { get; init; }

    /// <summary>
    /// Starts at -1, below CurrentLiveReportVersion's default of 0, so a fresh instance never has
    /// the two versions equal.
    /// </summary>
    public int AssetHoldingsLiveReportVersion { get; init; } = -1;

    public int CurrentLiveReportVersion { get; init; }

    public int SequenceId { get; init; }

    public int TotalItemCount { get; init; }

    public IImmutableList<AssetHoldingsEntry> Entries { get; init; } = ImmutableList<AssetHoldingsEntry>.Empty;

    public int CurrentNftCount { get; init; }

    public Guid SelectedAccountId { get; init; } = AllAccountsOption;

    public bool AllAccountsSelected => SelectedAccountId == AllAccountsOption;

    public string SelectedAsset { get; init; }

    public int CompareTo(AssetHoldings? other)
    {
        // Orders by SequenceId alone. A null other boxes to null, so the comparison then returns a
        // positive value.
        return SequenceId.CompareTo(other?.SequenceId);
    }

    /// <summary>
    /// Gets selected account
    /// </summary>
    /// <param name="accountsState">account state</param>
    /// <returns>returns account if exists otherwise returns null</returns>
    public Account? GetSelectedAccount(AccountsState accountsState)
    {
        // Returns null when the accounts dictionary holds no entry for SelectedAccountId.
        return !accountsState.Accounts.TryGetValue(SelectedAccountId, out var account) ? null : account;
    }
}

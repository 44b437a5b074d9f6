/*
 * Shows the protocol or platform a transaction ran on, with a tooltip built from the transaction's
 * protocol and the platforms of its accounts. Accounts is fetched from IStateUtils each time it is
 * read. TooltipString and Platforms both walk it again, so they are recomputed on every render.
 * GetDisplayNameForAccount uses a parent account's name where a parent exists and falls back to a
 * platform name. The cascaded row parameters choose the icon size from the virtual scroll display
 * mode.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Services;
using System.Collections.Immutable;
using System.Linq;
using System.Collections.Generic;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.Blockchain.Protocols;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;


public partial class TransactionPlatformDisplay : StatefulComponent
{
    /// <summary>
    /// Supplied by the enclosing virtual scroll row; only its display mode is read here.
    /// </summary>
    [CascadingParameter]
    public RowParams<long> Props { get; set; } = default!;

    /// <summary>
    /// The placement of the tooltip surrounding this component.
    /// If set to null, the tooltip will automatically choose the most fitting placement.
    /// </summary>
    [Parameter]
    public Placement? Placement { get; set; } = DorvoVan.UI.Blazor.Components.Enums.Placement.Bottom;

    [Inject]
    private IStateUtils StateUtils { get; set; } = null!;

    [Inject]
    private IState<AccountsState> AccountsState { get; set; } = null!;

    [Inject]
    public IState<TransactionMetadataState> TransactionMetadataState { get; set; } = null!;

    [CascadingParameter(Name = "Transaction")]
    public required global::DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction Transaction { get; set; }

    [Parameter]
    public string? WrapperClass { get; set; }

    /// <summary>
    /// The tooltip text comes out empty when there is no protocol and no single child account with
    /// a known platform.
    /// </summary>
    private bool TooltipDisabled => string.IsNullOrWhiteSpace(TooltipString) || Transaction.Ignored;

    private string GetDisplayNameForAccount(Account account)
    {
        // Platforms only holds platforms of this transaction's accounts, so an account outside
        // that set gets a null platform name here.
        var platformName = Platforms.GetValueOrDefault(account.PlatformId)?.Name;
        // If this is a child account, its name can be inferred from the covering account
        var parentAccount = account.ParentAccountId.HasValue
            ? AccountsState.Value.Accounts.GetValueOrDefault(account.ParentAccountId.Value)
            : null;
        // When no parent is found, the account itself is used; if the chosen account has no name,
        // the platform name is returned instead.
        return (parentAccount ?? account).Name ?? platformName!;
    }

    private Protocol? Protocol => Transaction.Protocol;

    private string TooltipString
    {
        get
        {
            // Example: protocol "A" with one child account on platform "B" gives "A on B"; no
            // protocol gives "B"; with no protocol and no platform the text is empty.
            var tooltip = Protocol?.Name ?? "";
            // If there are multiple accounts, dont try to throw on another platform
            if (Accounts.Count() != 1) return tooltip;
            var account = Accounts.First();
            // If there is no parent account, it doesnt have a platform
            if (account.ParentAccountId == null)
                return tooltip;

            var platform = StateUtils.GetPlatformForAccount(account.Id);
            if (platform != null) tooltip += (Protocol == null ? platform.Name : " on " + platform.Name);

            return tooltip;
        }
    }

    private IEnumerable<Account> Accounts => StateUtils.GetAccountsForTransaction(Transaction);

    private IImmutableDictionary<int, Platform> Platforms
    {
        get
        {
            // TryAdd keeps the first entry per platform id, so several accounts on the same
            // platform add it only once.
            var platforms = new Dictionary<int, Platform>();
            foreach (var account in Accounts)
            {
                var platform = StateUtils.GetPlatformForAccount(account.Id);
                if (platform != null) platforms.TryAdd(platform.Id, platform);
            }

            return platforms.ToImmutableDictionary();
        }
    }

    /// <summary>
    /// List display mode uses extra-small icons; every other mode uses small ones.
    /// </summary>
    private Size IconSize => Props.DisplayMode == VirtualScrollDisplayMode.List ? Size.xs : Size.sm;

    private string WrapperClasses => $"{WrapperClass} flex items-center text-gray-950";
}

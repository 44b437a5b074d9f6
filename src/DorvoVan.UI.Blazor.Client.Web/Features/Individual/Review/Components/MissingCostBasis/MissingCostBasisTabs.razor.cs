/*
 * Lists, for one transaction, the assets that need missing cost basis troubleshooting, with one
 * MissingCostBasisPanel per asset. On initialization it dispatches a request to load the
 * transaction's details. It shows a skeleton until the details state has a Loaded entry for the
 * transaction's Id. It then keeps the balances that are negative, belong to a debit or fee asset,
 * and are not a known fiat asset. A single match renders its panel directly, and any other count
 * renders tabs titled by ticker symbol.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.ContentLoading;
using DorvoVan.UI.Blazor.Components.Common.Tabs;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionDetails;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Immutable;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components.MissingCostBasis;

public class MissingCostBasisTabs : StatefulComponent
{
    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required IState<TransactionDetailsState> TransactionDetailsState { get; set; }

    [Inject]
    public required IState<AssetsState> AssetsState { get; set; }

    [Parameter]
    public Transaction Transaction { get; set; } = null!;

    private long TransactionId
        => Transaction.Id;

    /// <summary>
    /// The key is checked first, so the indexer is read only for a transaction that already has an
    /// entry. A missing entry counts as not loaded.
    /// </summary>
    private bool DetailsLoaded 
        => TransactionDetailsState.Value.TransactionDetails.ContainsKey(TransactionId) && TransactionDetailsState.Value.TransactionDetails[TransactionId].LoadingValue == LoadingValue.Loaded;

    /// <summary>
    /// Null when the transaction has no details entry yet. The entry's own WalletBalanceDetails can
    /// also be null; callers handle both cases with the null-conditional operator.
    /// </summary>
    private WalletBalanceDetails? BalanceDetailsForTransaction
    {
        get
        {
            if (!TransactionDetailsState.Value.TransactionDetails.ContainsKey(TransactionId))
            {
                return null;
            }
            return TransactionDetailsState.Value.TransactionDetails[TransactionId].WalletBalanceDetails;
        }
    }

    /// <summary>
    /// Rebuilt on every access from the Asset of each debit and fee record. An asset that appears
    /// in both lists is stored once.
    /// </summary>
    private HashSet<string> DebitAndFeeAssetIds 
        => Transaction.Debits.Concat(Transaction.Fees).Select(record => record.Asset).ToHashSet();

    /// <summary>
    /// A balance qualifies only when it is strictly negative and its asset was debited or charged
    /// as a fee. Known fiat assets are excluded. For example, with balances {A: -0.5, F: -10, B:
    /// 2}, debits A and F, and F a fiat asset, only A qualifies; B fails because its balance is
    /// positive. A zero balance never qualifies.
    /// </summary>
    private bool IsValidAssetWithNegativeBalance(KeyValuePair<string, Numerics.BigDecimal> balancePair)
    {
        if (balancePair.Value < 0 && DebitAndFeeAssetIds.Contains(balancePair.Key))
        {
            // If we don't have data about the asset, allow it to be shown in case it is a delisted token that we've purposefully excluded
            var asset = AssetsState.Value.GetAsset(balancePair.Key);
            return asset == null || !asset.IsFiat;
        }
        return false;
    }

    /// <summary>
    /// Missing details or balances fall back to an empty dictionary, so the result is an empty
    /// list, not a null. The order of the list follows the dictionary's enumeration order.
    /// </summary>
    private IImmutableList<string> AssetsWithNegativeBalance 
        => (BalanceDetailsForTransaction?.Balances ?? ImmutableDictionary<string, Numerics.BigDecimal>.Empty)
            .Where(IsValidAssetWithNegativeBalance)
            .Select(entry => entry.Key)
            .ToImmutableList();

    protected override void OnInitialized()
    {
        base.OnInitialized();

        // The load request carries the whole Transaction parameter as it stands at initialization.
        Dispatcher.Dispatch(new LoadTransactionDetailsActionRequest { Transaction = Transaction});
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ContentLoader>(0);
        builder.AddComponentParameter(1, "LoadedExpression", DetailsLoaded);
        builder.AddComponentParameter(2, "LoaderType", LoaderType.Skeleton);
        builder.AddComponentParameter(3, "LoaderClass", "h-24");
        builder.AddAttribute(4, "LoadedContent", (RenderFragment)BuildLoadedContent);
        builder.CloseComponent();
    }

    private void BuildLoadedContent(RenderTreeBuilder builder)
    {
        // Exactly one asset skips the tab strip. Zero or several assets fall through to Tabs, and
        // with zero the Tabs receive no panels.
        if (AssetsWithNegativeBalance.Count == 1)
        {
            builder.OpenComponent<MissingCostBasisPanel>(0);
            builder.AddComponentParameter(1, "Transaction", Transaction);
            builder.AddComponentParameter(2, "AssetId", AssetsWithNegativeBalance.First());
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<Tabs>(3);
        builder.AddComponentParameter(4, "RenderAllTabs", true);
        builder.AddComponentParameter(5, "Border", false);
        builder.AddComponentParameter(6, "BodyClass", "pt-2");
        builder.AddAttribute(7, "ChildContent", (RenderFragment)BuildAssetTabs);
        builder.CloseComponent();
    }

    private void BuildAssetTabs(RenderTreeBuilder builder)
    {
        foreach (var assetId in AssetsWithNegativeBalance)
        {
            // The TryGetValue result is ignored. An asset missing from the assets state leaves
            // asset null, and the tab title is then null.
            AssetsState.Value.Assets.TryGetValue(assetId, out var asset);

            builder.OpenComponent<TabPanel>(0);
            builder.AddComponentParameter(1, "Title", asset?.TickerSymbol);
            // Each loop iteration gets its own assetId variable, so each panel's fragment keeps
            // its own asset and not the last one in the loop.
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(panel =>
            {
                panel.OpenComponent<MissingCostBasisPanel>(0);
                panel.AddComponentParameter(1, "Transaction", Transaction);
                panel.AddComponentParameter(2, "AssetId", assetId);
                panel.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}

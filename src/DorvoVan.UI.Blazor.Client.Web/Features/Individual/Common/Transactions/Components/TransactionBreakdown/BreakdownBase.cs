/*
 * Supplies state access and formatting helpers for transaction breakdown components. Derived
 * components read the cascaded Transaction and look up its capital gains breakdown in
 * TransactionDetailsState by transaction id. They resolve assets from AssetsState and format money
 * in the culture held by the individual state. The style constants give a regular and a compact
 * layout, each with a highlighted line variant.
 */
using DorvoVan.Numerics;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionBreakdown;

public abstract class BreakdownBase : StatefulComponent
{
    protected readonly LoaderType LoaderType;

    #region Styles

    protected const string WrapperClass = "mx-0.5 -my-1.5";
    protected const string LineItemClass = "my-1";
    protected const string HighlightedLineItemClass = "my-1 text-md text-gray-950";

    protected const string CompactWrapperClass = "mx-0.5 -my-0.5";
    protected const string CompactLineItemClass = "my-0";
    protected const string HighlightedCompactLineItemClass = "my-0 text-md text-gray-950";

    private const string CommonWrapperClass = "mx-0.5";

    private const string HighlightTextClass = "text-md text-gray-950";

    protected const string HorizontalLineClass = "h-px my-1.5 bg-gray-200 border-0";

    protected const string LoaderClass = "p-1";
    #endregion

    #region Injected
    [Inject]
    public IState<TransactionDetailsState> TransactionDetailsState {get;set;} = null!;

    [Inject]
    public IState<AssetsState> AssetsState { get; set; } = null!;

    [Inject]
    public IStateLoader<IndividualState> IndividualState { get; set; } = null!;
    #endregion

    #region Parameters
    [CascadingParameter(Name = "Transaction")]
    public Transaction Transaction { get; set; } = null!;
    #endregion

    #region Computed
    /// <summary>
    /// True only when a breakdown entry exists for this transaction and its loading value is
    /// Loaded; a missing entry gives false.
    /// </summary>
    protected bool CapitalGainsBreakdownLoaded => CapitalGainsBreakdown?.LoadingValue == LoadingValue.Loaded;

    private bool TransactionHasCapitalGainsBreakdown => TransactionDetailsState.Value.TransactionCapitalGainsBreakdown.ContainsKey(Transaction.Id);

    /// <summary>
    /// Null when the state dictionary has no key for Transaction.Id, so callers must check before
    /// reading its fields.
    /// </summary>
    protected CapitalGainsBreakdown? CapitalGainsBreakdown => TransactionHasCapitalGainsBreakdown ?
        TransactionDetailsState.Value.TransactionCapitalGainsBreakdown[Transaction.Id] : null;
    #endregion

    protected Asset? GetAsset(string assetId) => AssetsState.Value.GetAsset(assetId);
    /// <summary>
    /// A null value is still shown, as zero in the user's culture, rather than as an empty string.
    /// </summary>
    protected string GetFormattedValue(BigDecimal? value) => value == null ? BigDecimal.Zero.ToLocalCurrency(IndividualState.Value.CultureInfo) : value.Value.ToLocalCurrency(IndividualState.Value.CultureInfo);
    /// <summary>
    /// Returns the first record whose InitialIndex matches, or null when none does.
    /// </summary>
    protected TransactionRecord? GetRecord(string index) => Transaction.Records.FirstOrDefault(o => o.InitialIndex == index);
    /// <summary>
    /// A null record gives null; otherwise the sign is dropped and the amount is formatted with N0
    /// for NFT assets and N2###### for anything else, including an asset missing from state.
    /// </summary>
    protected string? GetFormattedRecordAmount(TransactionRecord? record) => record?.Amount.Absolute().ToStringCustom(GetAmountDisplayFormat(GetAsset(record.Asset)));

    /// <summary>
    /// Uses the ticker, adding the token id only for an NFT when showToken is set (ticker APE,
    /// token 42 gives APE #42); with no asset it returns the record's raw Asset value, and null
    /// when both are null.
    /// </summary>
    protected static string? GetFormattedAsset(TransactionRecord? record, Asset? asset, bool showToken = false)
    {
        if (asset != null)
        {
            if (!asset.IsNft || !showToken) return asset.TickerSymbol;
            return $"{asset.TickerSymbol} #{asset.TokenId}";
        }
        return record?.Asset;
    }

    private static string GetAmountDisplayFormat(Asset? asset) => asset?.IsNft == true ? "N0" : "N2######";
}

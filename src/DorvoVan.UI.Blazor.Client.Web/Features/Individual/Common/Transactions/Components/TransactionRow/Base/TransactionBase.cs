/*
 * Base for a transaction row component that builds the row's display strings, CSS classes and
 * asset id sets from the cascaded Transaction and four injected Fluxor states. Every member is an
 * expression or getter, so values are recomputed from current state on each read. AssetIds and
 * SummaryText pick their record group with the same branches, which keeps the shown assets and the
 * summary in step. Portfolio values and warnings are looked up in state by the transaction's Id.
 */
using System.Collections.Immutable;
using DorvoVan.Numerics;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Base;

// Inside the namespace, so it wins over the Transaction components of the enclosing namespaces.
using Transaction = DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction;

public abstract class TransactionBase : StatefulComponent
{
    protected const string MobileWrapperClass =
        "grid grid-cols-[auto_1fr] h-full bg-white gap-1 px-4 py-2.5 text-gray-950 text-base font-medium truncate";

    protected const string MobileRightSectionWrapperClass = "grid gap-px grid-cols-6";
    protected const string MobileRowContentClass = "col-span-6 flex items-center justify-end";
    protected const string ItemsCenterClass = "flex items-center";

    /// <summary>
    /// DisplayMode from these row parameters selects the Table or List class variants below.
    /// </summary>
    [CascadingParameter] public RowParams<long> Props { get; set; } = default!;

    [Inject] public required IState<AssetsState> AssetsState { get; set; }
    [Inject] public required IState<IndividualState> IndividualState { get; set; }
    [Inject] public required IState<TransactionMetadataState> TransactionMetadataState { get; set; }
    [Inject] public required IState<TransactionWarningsState> TransactionWarningsState { get; set; }

    [CascadingParameter(Name = "Transaction")]
    public required Transaction Transaction { get; set; }

    [CascadingParameter(Name = "EnablePortfolioData")]
    public bool EnablePortfolioData { get; set; }

    [CascadingParameter(Name = "EnableTransactionNotes")]
    public bool EnableTransactionNotes { get; set; }

    /// <summary>
    /// True only when the cascaded flag is set and either a gain or an income value could be
    /// formatted.
    /// </summary>
    protected bool ShowPortfolioData => EnablePortfolioData && TransactionPortfolioValue is not null;
    protected string? TransactionPortfolioGainValue => TransactionPortfolioData?.Gain?.ToLocalCurrency(IndividualState.Value.CultureInfo, 2);
    /// <summary>
    /// Gain wins when present. When Gain is null, the outer check guarantees Income is non-null, so
    /// Income.Value is only read in that case. For example, Gain null and Income 12.5 gives Income
    /// formatted in the individual's culture with 2 decimals.
    /// </summary>
    protected string? TransactionPortfolioValue => (TransactionPortfolioData?.Gain ?? TransactionPortfolioData?.Income) is not null ? TransactionPortfolioGainValue ?? TransactionPortfolioData.Income.Value.ToLocalCurrency(IndividualState.Value.CultureInfo, 2) : null;

    /// <summary>
    /// Null when the metadata state holds no entry for this transaction's Id.
    /// </summary>
    private TransactionPortfolioData? TransactionPortfolioData =>
        TransactionMetadataState.Value.TransactionPortfolioData.ContainsKey(Transaction.Id)
            ? TransactionMetadataState.Value.TransactionPortfolioData[Transaction.Id]
            : null;

    /// <summary>
    /// An asset counts only when GetAsset returns it with both IsNft and MightHaveOpenSeaMetadata
    /// set, so unknown assets are dropped. The sorted set keeps a fixed order.
    /// </summary>
    private IImmutableSet<string> CreditNftIds =>
        CreditAssetIds.Where(assetId => AssetsState.Value.GetAsset(assetId) is { IsNft: true, MightHaveOpenSeaMetadata: true }).ToImmutableSortedSet();

    protected IImmutableSet<string> DebitNftIds =>
        DebitAssetIds.Where(assetId => AssetsState.Value.GetAsset(assetId) is { IsNft: true, MightHaveOpenSeaMetadata: true }).ToImmutableSortedSet();

    /// <summary>
    /// Debit NFTs are used only when there are no credits and at least one debit. Otherwise the
    /// credit NFT set is returned, which may be empty.
    /// </summary>
    protected IImmutableSet<string> NftIds => CreditAssetIds.Count < 1 && DebitAssetIds.Count >= 1 ? DebitNftIds : CreditNftIds;
    /// <summary>
    /// Builds a hash set, so two debits of the same asset count as one id.
    /// </summary>
    protected IReadOnlySet<string> DebitAssetIds => Transaction.Debits.Select(r => r.Asset).ToImmutableHashSet();
    private IReadOnlySet<string> CreditAssetIds => Transaction.Credits.Select(r => r.Asset).ToImmutableHashSet();
    private IReadOnlySet<string> MarginAssetIds => Transaction.MarginGains.Select(r => r.Asset).ToImmutableHashSet();
    protected bool CreditAndDebitExist => CreditAssetIds.Count > 0 && DebitAssetIds.Count > 0;

    protected IReadOnlySet<string> AssetIds
    {
        get
        {
            // Credits win whenever present. Debits are used only when there are no margin records.
            // Example: 0 credits, 2 debits and 1 margin record match neither case, and the margin
            // check fails because debits exist, so the empty credit set is returned.
            switch (CreditAssetIds.Count)
            {
                case > 0:
                    return CreditAssetIds;

                case <= 0 when DebitAssetIds.Count >= 1 && MarginAssetIds.Count == 0:
                    return DebitAssetIds;
            }

            if (CreditAssetIds.Count == 0 && DebitAssetIds.Count == 0 && MarginAssetIds.Count > 0)
                return MarginAssetIds;

            return CreditAssetIds;
        }
    }

    protected bool MissingHistoricalPrice => TransactionWarningsState.Value.MissingHistoricalPriceIds.ContainsKey(Transaction.Id);
    /// <summary>
    /// Cost basis counts as missing when this transaction's Id is among the minimum negative
    /// balance ids.
    /// </summary>
    protected bool MissingCostBasis => TransactionWarningsState.Value.MinNegativeBalanceIds.Contains(Transaction.Id);
    protected string SentSummaryText => GetSummaryText(Transaction.Debits, Tag.Send);
    private string ReceivedSummaryText => GetSummaryText(Transaction.Credits, Tag.Receive);
    private string MarginSummaryText => GetSummaryText(Transaction.MarginGains, Tag.MarginTrade);

    protected string SummaryText
    {
        get
        {
            // Mirrors the branch order of AssetIds, so the summary describes the same record group
            // that is displayed.
            switch (CreditAssetIds.Count)
            {
                case > 0:
                    return ReceivedSummaryText;

                case <= 0 when DebitAssetIds.Count >= 1 && MarginAssetIds.Count == 0:
                    return SentSummaryText;
            }

            if (CreditAssetIds.Count == 0 && DebitAssetIds.Count == 0 && MarginAssetIds.Count > 0)
                return MarginSummaryText;

            return ReceivedSummaryText;
        }
    }

    private string GetSummaryText(ICollection<TransactionRecord> records, Tag tag)
    {
        // Counts records, not distinct assets, so two records of one asset count as 2.
        var count = records.Count;
        switch (count)
        {
            case 1:
                {
                    var record = records.First();
                    var asset = AssetsState.Value.GetAsset(record.Asset);
                    // Margin records take their sign from IsMarginGain. Send and any other tag use
                    // "-".
                    var prefix = tag switch
                    {
                        Tag.Receive => "+",
                        Tag.MarginTrade => record.IsMarginGain() ? "+" : "-",
                        _ => "-"
                    };

                    // Fungible amounts are made absolute and rounded to 8 decimals toward negative
                    // infinity. NFTs and unknown assets (GetAsset returned null) show no amount
                    // when it is exactly 1, and otherwise a whole number.
                    var amountText = asset is not null and { IsNft: false }
                        ? record.Amount.Absolute().Round(8, MidpointRounding.ToNegativeInfinity).ToStringCustom("N2######", IndividualState.Value.CultureInfo)
                        : string.Empty is var empty && record.Amount.Absolute() is var nftAmount && nftAmount == 1
                            ? empty
                            : record.Amount.Absolute().ToStringCustom("N0", IndividualState.Value.CultureInfo);

                    // This branch adds no sign prefix. It shows the display name, falling back to
                    // the ticker, and "#TokenId" when a token id exists.
                    return asset is not null and { IsNft: false }
                        ? $"{prefix}{amountText} {asset.TickerSymbol}"
                        : $"{amountText} {asset?.DisplayName ?? asset?.TickerSymbol} {(!string.IsNullOrEmpty(asset?.TokenId) ? $"#{asset.TokenId}" : string.Empty)}";
                }

            // Handles counts above 1; case 0 below still matches zero, because a switch does not
            // test cases in order. Example: 3 records that are all known NFTs give "3 Tokens", and
            // one fungible or unknown asset among them gives "3 Assets".
            default:
                {
                    var list = records.Where(r =>
                    {
                        var asset = AssetsState.Value.GetAsset(r.Asset);
                        return asset is { IsNft: true };
                    }).ToList();

                    return count != list.Count ? $"{count} Assets" : $"{count} Tokens";
                }

            case 0:
                return string.Empty;
        }
    }

    /// <summary>
    /// These class strings all carry the opacity class, so ignored transactions render faded.
    /// </summary>
    protected string MobileLeftSectionWrapperClass => $"grid grid-cols-1 {DisabledClass}";
    protected string MobileRowContentSummaryClass => $"truncate mr-1 {DisabledClass}";
    protected string MobileIconGroupClass => $"{DisabledClass} !mr-0";
    protected string RowContentSummaryClass => $"truncate {DisabledClass}";

    /// <summary>
    /// Display modes other than Table and List produce no class.
    /// </summary>
    protected string? RowContentModeClass => Props.DisplayMode switch
    {
        VirtualScrollDisplayMode.Table => "font-medium text-[.7rem] tracking-normal leading-[1.088rem] xl:text-base",
        VirtualScrollDisplayMode.List => "font-medium text-md xl:text-lg",
        _ => null
    };

    protected string? TimeClass => Props.DisplayMode switch
    {
        VirtualScrollDisplayMode.List => "mr-2",
        VirtualScrollDisplayMode.Table => "mr-2 font-medium text-gray-800",
        _ => null
    };

    protected string DisabledClass => Transaction.Ignored ? "opacity-50" : "opacity-100";

    /// <summary>
    /// Arms are tested in order. Example: Gain -5 with Income 10 matches the first arm through
    /// Income, giving the success color. When both values are zero or null, the result is null.
    /// </summary>
    protected string? TransactionPortfolioValueColorClass => TransactionPortfolioData switch
    {
        //Has gain
        { Gain: > 0 and var _ } or
            //Has income
            { Income: > 0 and var _ } => "text-success-300",
        //Has gain
        { Gain: < 0 and var _ } or
            //Has income
            { Income: < 0 and var _ } => "text-danger-300",
        _ => null
    };
}

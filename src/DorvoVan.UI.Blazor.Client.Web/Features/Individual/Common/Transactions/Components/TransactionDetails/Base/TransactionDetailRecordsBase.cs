/*
 * Builds the display values and flags for one transaction record row by reading Fluxor state keyed
 * by the cascaded transaction's Id. The transaction details, capital gains breakdown, warnings and
 * assets state are read again on every property access. Missing entries fall back to an empty
 * model or null rather than throwing. Market value prefers a reported value from the capital gains
 * breakdown for the record's InitialIndex. Otherwise it multiplies the historical unit price by
 * the record's absolute amount. The protected strings and flags are what derived components
 * render.
 */
using System.Collections.Generic;
using DorvoVan.Numerics;
using DorvoVan.TransactionModel;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Global.Assets.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Classify.Services.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Services;
using Fluxor;
using Microsoft.AspNetCore.Components;
using TransactionDetailsModel = DorvoVan.UI.State.Features.Individual.Transactions.Models.TransactionDetails;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionDetails.Base;

public abstract class TransactionDetailRecordsBase : StatefulComponent
{
    protected const string IconClasses = "w-5 h-5 rounded-full bg-gray-200";
    protected const string WarningIconClasses = "text-warning-400";
    
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
    [Inject] public required IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; }
    [Inject] public required IState<TransactionDetailsState> TransactionDetailsState { get; set; }
    [Inject] public required IState<AssetsState> AssetsState { get; set; }
    [Inject] public required IClassificationProvider ClassificationProvider { get; set; }
    [Inject] public required IStateUtils StateUtils { get; set; }
    
    [CascadingParameter(Name = "Transaction")]
    public required Transaction Transaction { get; set; }
    [CascadingParameter(Name = "WarningIconsEnabled")]
    public bool WarningIconsEnabled { get; set; }
    [Parameter]
    public required TransactionRecord Record { get; set; }
    [Parameter]
    public bool Mobile { get; set; }
    
    #region Display/Computed state
    private long TransactionId => Transaction.Id;
    private bool IsFiat => RecordAsset?.IsFiat ?? false;
    
    /// <summary>
    /// Returns an empty model when the state holds no entry for this transaction, so TxBalance,
    /// RecordBalance and HistoricalValue can read nested details without checking the key first.
    /// </summary>
    private TransactionDetailsModel TransactionDetails
    {
        get
        {
            if (!TransactionDetailsState.Value.TransactionDetails.ContainsKey(TransactionId))
            {
                return new TransactionDetailsModel();
            }
            return TransactionDetailsState.Value.TransactionDetails[TransactionId];
        }
    }
    
    /// <summary>
    /// Wallet balance for the record's asset key. It is null when wallet details are absent or lack
    /// that asset, which makes ShowMissingCostBasisWarning false.
    /// </summary>
    private BigDecimal? TxBalance
    {
        get
        {
            if (TransactionDetails.WalletBalanceDetails == null ||
                !TransactionDetails.WalletBalanceDetails.Balances.ContainsKey(Record.Asset))
            {
                return null;
            }
            return TransactionDetails.WalletBalanceDetails.Balances[Record.Asset];
        }
    }
    
    /// <summary>
    /// Compares by Value against Deposit, Withdrawal and Unknown. A match hides the balance in
    /// BalanceDisplay.
    /// </summary>
    private bool IsUnknownClassification =>
        Transaction.Classification.Value == Classifications.Deposit.Value ||
        Transaction.Classification.Value == Classifications.Withdrawal.Value ||
        Transaction.Classification.Value == Classifications.Unknown.Value;
    
    protected string RecordDateDisplay => Record.Timestamp.ToString("d", IndividualState.Value.CultureInfo);
    protected string RecordTimeDisplay => Record.Timestamp.ToString("t", IndividualState.Value.CultureInfo);
    
    private BigDecimal RecordAmount => Record.Amount.Absolute();
    
    /// <summary>
    /// NFT amounts are formatted as whole numbers with "N0". Other assets, or an asset not found,
    /// use the "N2######" pattern passed to ToStringCustom.
    /// </summary>
    private string AmountDisplayFormat =>
        RecordAsset?.IsNft == true ? "N0" : "N2######";
    
    /// <summary>
    /// The `== true` comparison treats null RecordBalanceDetails as having no balance, so
    /// BalanceForRecord is only called when details exist.
    /// </summary>
    private BigDecimal? RecordBalance => TransactionDetails.RecordBalanceDetails?.HasBalanceForRecord(Record) == true
        ? TransactionDetails.RecordBalanceDetails.BalanceForRecord(Record)
        : null;
    
    /// <summary>
    /// Shows "-" when there is no balance, when the asset is fiat, or when the classification is
    /// Deposit, Withdrawal or Unknown. Otherwise it shows the balance followed by the asset name,
    /// including the NFT token id. No culture is passed here, unlike AmountString.
    /// </summary>
    protected string BalanceDisplay =>
        RecordBalance != null && !IsFiat && !IsUnknownClassification
            ? RecordBalance?.ToStringCustom(AmountDisplayFormat, null) + " " + AssetDisplayName(showToken: true)
            : "-";
    
    /// <summary>
    /// Per-unit price keyed by asset Id. It is null for NFTs, for unresolved assets and for
    /// transactions listed as missing a historical price, so MarketValue then yields null unless a
    /// reported value exists.
    /// </summary>
    private BigDecimal? HistoricalValue
    {
        get
        {
            if (RecordAsset != null && !RecordAsset.IsNft && !HasMissingHistoricalPriceWarning)
            {
                if (!(TransactionDetails.HistoricalValueDetails?.Prices.ContainsKey(RecordAsset.Id) ?? false))
                {
                    return null;
                }
                return TransactionDetails.HistoricalValueDetails.Prices[RecordAsset.Id];
            }
            return null;
        }
    }
    
    private bool HasMissingHistoricalPriceWarning =>
        TransactionWarningsState.Value.MissingHistoricalPriceIds.ContainsKey(TransactionId);
    
    /// <summary>
    /// True only when the wallet balance for this asset is negative, the asset is not fiat, warning
    /// icons are enabled and the classification is not Deposit, Withdrawal or Unknown. For example,
    /// a non-fiat balance of -0.5 with icons enabled shows the warning, while a balance of 0 does
    /// not.
    /// </summary>
    protected bool ShowMissingCostBasisWarning
    {
        get
        {
            if (TxBalance.HasValue)
            {
                return TxBalance.Value.IsNegative() &&
                       !IsFiat &&
                       WarningIconsEnabled &&
                       Transaction.Classification.Value != Classifications.Deposit.Value &&
                       Transaction.Classification.Value != Classifications.Withdrawal.Value &&
                       Transaction.Classification.Value != Classifications.Unknown.Value;
            }
            return false;
        }
    }
    
    /// <summary>
    /// Returns an empty breakdown when none is stored for this transaction, so MarketValue can look
    /// up MarketValues without a key check on the transaction.
    /// </summary>
    private CapitalGainsBreakdown TransactionCapitalGainsBreakdown
    {
        get
        {
            if (!TransactionDetailsState.Value.TransactionCapitalGainsBreakdown.ContainsKey(TransactionId))
            {
                return new CapitalGainsBreakdown();
            }
            return TransactionDetailsState.Value.TransactionCapitalGainsBreakdown[TransactionId];
        }
    }
    
    protected ISet<Classification> TransactionPossibleClassifications =>
        ClassificationProvider.GetClassifications(Transaction, includeGeneric: false, removeTransactionClassification: false);
    
    /// <summary>
    /// The sign comes only from IsInflow, so any record that is not an inflow gets "-". For
    /// example, an inflow stored as -3 becomes RecordAmount 3 and displays as "+ " followed by 3
    /// formatted with the user's culture.
    /// </summary>
    protected string AmountString => (Record.IsInflow() ? "+" : "-") + " " +
                                      RecordAmount.ToStringCustom(AmountDisplayFormat, IndividualState.Value.CultureInfo);
    
    /// <summary>
    /// Null when MarketValue is missing or zero, so no value appears. Otherwise it is the local
    /// currency amount with 2 decimals, wrapped in parentheses.
    /// </summary>
    protected string? HistoricalValueDisplay =>
        MarketValue != null && MarketValue != BigDecimal.Zero ? $"({MarketValue.Value.ToLocalCurrency(IndividualState.Value.CultureInfo, 2)})" : null;
    
    protected Asset RecordAsset => AssetsState.Value.GetAsset(Record.Asset);
    
    protected IconType? RecordTagIcon => GetRecordTagIcon(Record);
    
    /// <summary>
    /// A missing entry counts as not loaded here, even though the TransactionDetails property
    /// returns an empty model for the same case.
    /// </summary>
    protected bool TransactionDetailsLoaded =>
        TransactionDetailsState.Value.TransactionDetails.ContainsKey(TransactionId) &&
        TransactionDetailsState.Value.TransactionDetails[TransactionId].LoadingValue !=
        LoadingValue.Loading;
    
    /// <summary>
    /// Needs both a record address and a blockchain platform resolved by StateUtils. It is null
    /// when either is missing or when the state has no stored label for that pair.
    /// </summary>
    protected AddressLabelResource? AddressLabelResource
    {
        get
        {
            if (Record.Address != null && StateUtils.GetBlockchainPlatformForRecord(Record) is { } blockchain)
            {
                AddressLabelResource addressLabelResource;
                if (TransactionDetailsState.Value.TryGetAddressLabel(
                        Record,
                        blockchain,
                        out addressLabelResource))
                {
                    return addressLabelResource;
                }
            }

            return null;
        }
    }
    
    /// <summary>
    /// A reported value stored under the record's InitialIndex wins and is used as-is. Otherwise,
    /// with a historical price of 2000 and a record amount of -0.5, the result is 2000 * 0.5 =
    /// 1000. If there is no historical price, the result is null.
    /// </summary>
    protected BigDecimal? MarketValue
    {
        get
        {
            if (!TransactionCapitalGainsBreakdown.MarketValues.ContainsKey(Record.InitialIndex))
            {
                var historicalValue = HistoricalValue;
                var recordAmount = RecordAmount;
                return historicalValue.HasValue ? historicalValue.GetValueOrDefault() * recordAmount : null;
            }
            else
            {
                BigDecimal reportedAmount = TransactionCapitalGainsBreakdown.MarketValues[Record.InitialIndex].Value;
                return reportedAmount;
            }
        }
    }
    
    /// <summary>
    ///     Show a tooltip explaining how the cost basis was determined for a received transaction.
    /// </summary>
    protected bool ShowReceivedBasisBreakdownTooltip =>
        Record.IsInflow() &&
        Record.HasTag(Tag.Disperse) &&
        Transaction.Ignored == false &&
        Transaction.Classification != Classifications.Deposit &&
        Transaction.Classification != Classifications.Unknown &&
        Transaction.Classification != Classifications.Withdrawal;
    
    /// <summary>
    /// Static, so it works for any record without a component instance. Inflow is checked before
    /// outflow, and a record that is neither yields null.
    /// </summary>
    public static IconType? GetRecordTagIcon(TransactionRecord? record)
    {
        if (record == null)
        {
            return null;
        }
        if (record.IsInflow())
        {
            return IconType.ArrowThinDownLeft;
        }
        if (record.IsOutflow())
        {
            return IconType.ArrowThinUpRight;
        }
        return null;
    }
    
    /// <summary>
    /// Uses the same branch order as GetRecordTagIcon, so the icon and its colour always agree for
    /// a given record.
    /// </summary>
    public static string? GetRecordTagIconColor(TransactionRecord? record)
    {
        if (record == null)
        {
            return null;
        }
        if (record.IsInflow())
        {
            return "text-success-300";
        }
        if (record.IsOutflow())
        {
            return "text-danger-300";
        }
        return null;
    }
    
    /// <summary>
    /// Falls back to the raw Record.Asset key when the asset is not found in state. For an NFT with
    /// showToken true, it gives the ticker plus " #" and the token id; every other case gives just
    /// the ticker.
    /// </summary>
    protected string AssetDisplayName(bool showToken = false)
    {
        if (RecordAsset == null)
        {
            return Record.Asset;
        }
        return RecordAsset.IsNft & showToken ? $"{RecordAsset.TickerSymbol} #{RecordAsset.TokenId}" : RecordAsset.TickerSymbol;
    }
    
    /// <summary>
    /// When the record is neither inflow nor outflow, the colour is null and the result is just
    /// "mr-1 ".
    /// </summary>
    protected string RecordTypeIconClasses => "mr-1 " + RecordTypeIconColorClasses;
    
    private string? RecordTypeIconColorClasses => GetRecordTagIconColor(Record);
    
    #endregion 
}

/*
 * An abstract Blazor component base that derives summary figures for the cascaded Transaction from
 * Fluxor state. Cost basis, capital gains and fiat value come from the transaction's entry in the
 * details state, the fee total is built from the transaction's fee records, and the two warning
 * flags come from the warnings state. Every property is recomputed on each read, so renders
 * reflect whatever the injected states hold at that moment. Window measurements are fetched once,
 * after base initialization.
 */
using DorvoVan.Numerics;
using static DorvoVan.TransactionModel.Classifications;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Services.Window;
using DorvoVan.UI.Common.Models;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using DorvoVan.TransactionModel;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionSummary.Base;
public abstract class TransactionSummaryBase : StatefulComponent
{
    public WindowMeasurements _windowMeasurements;
    
    [Inject] public required IWindowService WindowService { get; set; }
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
    [Inject] public required IState<TransactionDetailsState> TransactionDetailsState { get; set; }
    [Inject] public required IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; }

    [CascadingParameter(Name = "Transaction")] 
    public required Transaction Transaction { get; set; }
    
    /// <summary>
    /// A summary is possible for every classification except these four.
    /// </summary>
    protected bool TransactionCouldHaveSummary => 
        Transaction.Classification != Classifications.FiatBuy &&
        Transaction.Classification != Classifications.Deposit &&
        Transaction.Classification != Classifications.Withdrawal &&
        Transaction.Classification != Classifications.Unknown;
    
    /// <summary>
    /// This and the next two properties return null when no details entry exists for
    /// Transaction.Id, so the indexer never throws; ShowSummary checks for null before reading
    /// Exists.
    /// </summary>
    protected TransactionCapitalGainsValueModel CostBasis => TransactionHasDetails
        ? TransactionDetailsState.Value.TransactionDetails[Transaction.Id].CapitalGainsModel.CostBasis
        : null;
    
    protected TransactionCapitalGainsValueModel CapitalGains => TransactionHasDetails
        ? TransactionDetailsState.Value.TransactionDetails[Transaction.Id].CapitalGainsModel.CapitalGains
        : null;
    
    protected TransactionCapitalGainsValueModel FiatValue => TransactionHasDetails
        ? TransactionDetailsState.Value.TransactionDetails[Transaction.Id].CapitalGainsModel.FiatValue
        : null;

    /// <summary>
    /// A fee already in the user's fiat currency adds its absolute amount. Any other fee adds the
    /// market value found under the transaction id and then the record's InitialIndex, or zero if
    /// either lookup misses. For example, -2 in fiat plus an asset fee valued at 30 gives 32.
    /// </summary>
    protected TransactionCapitalGainsValueModel Fee => new()
    {
        Value = Transaction.Records.Where(r => r.IsFee()).Sum(fee => IndividualState.Value.FiatCurrency.AssetId == fee.Asset ? 
            fee.Amount.Absolute() : TransactionDetailsState.Value.TransactionCapitalGainsBreakdown.TryGetValue(Transaction.Id, out var capitalGainsValue) &&
                                    capitalGainsValue.MarketValues.TryGetValue(fee.InitialIndex, out var assetValue) ? assetValue.Value : BigDecimal.Zero)
    };
    
    protected bool ShowSummary => (FiatValue is not null && FiatValue.Exists) || (CostBasis is not null && CostBasis.Exists) || (CapitalGains is not null && CapitalGains.Exists);

    /// <summary>
    /// This is false rather than throwing when no details entry exists yet.
    /// </summary>
    protected bool TransactionDetailsLoaded =>
        TransactionHasDetails && TransactionDetailsState.Value.TransactionDetails[Transaction.Id].LoadingValue == LoadingValue.Loaded;

    protected bool MissingHistoricalPrice => TransactionWarningsState.Value.MissingHistoricalPriceIds.ContainsKey(Transaction.Id);
    
    protected bool MissingCostBasis => TransactionWarningsState.Value.MinNegativeBalanceIds.Contains(Transaction.Id);
    
    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        
        // The field keeps its default value until this await completes, so early renders may see
        // unset measurements.
        _windowMeasurements = (await WindowService.GetWindowMeasurements(true));
    }


    /// <summary>
    /// A null value fails both lifted comparisons and falls through to the gray class, the same as
    /// zero.
    /// </summary>
    protected static string CapitalGainsClass(BigDecimal? value) =>
        value > 0 ? "text-success-300" : value < 0 ? "text-danger-300" : "text-gray-800";

    /// <summary>
    /// This guards the details indexers above against missing keys.
    /// </summary>
    private bool TransactionHasDetails => TransactionDetailsState.Value.TransactionDetails.ContainsKey(Transaction.Id);
}

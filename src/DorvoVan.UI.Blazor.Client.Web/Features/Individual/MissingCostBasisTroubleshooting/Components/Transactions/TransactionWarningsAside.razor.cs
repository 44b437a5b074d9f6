/*
 * Chooses which warning asides to show beside a transaction in the missing cost basis view. It
 * reads the selected asset and the IDs flagged for negative balances from the injected Fluxor
 * TransactionWarningsState. One check confirms that a flagged transaction still ends negative for
 * the selected asset. The other compares the deposited amount of that asset with its pool ending
 * balance. Ignored transactions fail both checks. The merged-transaction aside depends only on the
 * transaction's flag.
 */
using System.Collections.Generic;
using System.Linq;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides.WarningAsides;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides.WarningAsides.Base;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.Numerics;
using DorvoVan.TransactionModel;
using TransactionRecord = DorvoVan.UI.State.Features.Individual.Transactions.Models.TransactionRecord;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.Transactions;


public class TransactionWarningsAside : TransactionWarningAsideBase
{
    /// <summary>
    /// Unknown is grouped with Deposit, so unclassified transactions also go through the deposit
    /// cost basis comparison.
    /// </summary>
    private IEnumerable<Classification> _genericDeposits = new[]
    {
        Classifications.Deposit,
        Classifications.Unknown
    };
    
    [Inject]
    public IState<TransactionWarningsState> TransactionWarningsState { get; set; }

    private bool MissingCostBasis
    {
        get
        {
            if (TransactionWarningsState.Value.MinNegativeBalanceIds.Contains(Transaction.Id))
            {
                //this transaction got classified by the api to have a missing cost basis. But it could have been fixed if it was ignored or if it was changed to a deposit classification.
                //In those scenarios, we'll check to see if the ending balance value is still negative to know if we should show the missing cost basis warning.
                //We don't need to check for deposit classifications because those properties all get reset when the transaction is first sent for proccesing
                var balanceForAsset = Transaction.AssetBalances?.FirstOrDefault(aus => aus.AssetId == SelectedAssetId)?.EndingBalance;
                // A missing AssetBalances list or a missing entry for the asset leaves
                // balanceForAsset null, and null < 0 is false. For example, an ending balance of
                // -5 with Ignored unset returns true, while Ignored set to true returns false.
                if (balanceForAsset < 0)
                    return Transaction.Ignored != true;
            }
            return false;
        }
    }

    private string SelectedAssetId => TransactionWarningsState.Value.SelectedAssetId;
    
    private bool MissingDepositCostBasis
    {
        get
        {
            // Example: credits of 10 and 5 in the selected asset give IncomingAmount 15, and a
            // pool ending balance of 12 means 15 > 12, so the warning shows. With no matching
            // credits the sum is 0, which is never greater than a zero pool balance.
            if (_genericDeposits.Contains(Transaction.Classification) 
                && IncomingAmount > PoolBalanceForSelectedAsset
                && Transaction.Ignored != true)
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// The credit filter is re-evaluated on every access, so each render recomputes it from the
    /// current selected asset.
    /// </summary>
    private IEnumerable<TransactionRecord> Credits => Transaction.Credits.Where(o => o.Asset == SelectedAssetId);
    
    private BigDecimal IncomingAmount => Credits.Sum(o => o.Amount);
    
    /// <summary>
    /// A null AssetPoolBalances list gives 0 through the ?? operator, so any positive incoming
    /// amount then triggers the deposit warning.
    /// </summary>
    private BigDecimal PoolBalanceForSelectedAsset
        => Transaction.AssetPoolBalances?.Where(o => o.AssetId == SelectedAssetId)
            .Sum(o => o.EndingBalance) ?? 0;
    
    private string WrapperClass => $"{WrapperPointerEvents} {LayoutClass}";
    
    private string LayoutClass => Mobile 
        ? WrapperCommonMobileClass 
        : "flex justify-end h-8.5 absolute right-8 pr-7 lg:pr-2 w-16";

    /// <summary>
    /// Only the two cost basis warnings turn on pointer events. Otherwise the CSS lets clicks pass
    /// through the absolutely positioned wrapper to whatever lies beneath it.
    /// </summary>
    private string WrapperPointerEvents => MissingCostBasis || MissingDepositCostBasis
        ? "pointer-events-auto"
        : "pointer-events-none";
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", WrapperClass);
        // Click propagation is stopped only in mobile mode, where the aside sits inside the row.
        __builder.AddEventStopPropagationAttribute(2, "onclick", Mobile);

        if (MissingCostBasis)
        {
            __builder.OpenComponent<MissingCostBasisWarningAside>(3);
            __builder.AddComponentParameter(4, "Mobile", Mobile);
            __builder.CloseComponent();
        }

        if (MissingDepositCostBasis)
        {
            __builder.OpenComponent<MissingDepositCostBasisWarningAside>(5);
            __builder.AddComponentParameter(6, "AssetId", SelectedAssetId);
            __builder.AddComponentParameter(7, "Mobile", Mobile);
            __builder.CloseComponent();
        }

        // This check is independent of the warnings, so a merged transaction shows its aside even
        // when neither cost basis warning applies.
        if (Transaction.MergedTransaction)
        {
            __builder.OpenComponent<MergedTransactionAside>(8);
            __builder.AddComponentParameter(9, "Mobile", Mobile);
            __builder.CloseComponent();
        }
        
        __builder.CloseElement();
    }
}

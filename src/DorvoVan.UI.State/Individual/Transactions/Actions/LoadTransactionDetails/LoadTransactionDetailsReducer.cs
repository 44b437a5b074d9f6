/*
 * Keeps loaded transaction details in TransactionDetailsState, keyed by transaction id. The
 * request reducer marks an entry Loading, creating an empty one when none exists. The result
 * reducer replaces the entry with a fully built, Loaded one. It copies the action's models and
 * derives per-record balances from the wallet balances returned with the details.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.Common.Enums;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionDetails;

public class LoadTransactionDetailsReducer : Reducer<TransactionDetailsState, LoadTransactionDetailsAction>
{
    public override TransactionDetailsState Reduce(TransactionDetailsState state, LoadTransactionDetailsAction action)
    {
        var txId = action.Transaction.Id;

        var newState = new TransactionDetails
        {
            CapitalGainsModel = action.CapitalGainsModel,
            WalletBalanceDetails = action.WalletBalanceDetails,
            HistoricalValueDetails = action.HistoricalValueDetails,
            RecordBalanceDetails = GetRecordBalanceDetails(action.Transaction, action.WalletBalanceDetails),
            StashedTransactionPlatformAccountMap = action.StashedTransactionPlatformAccountMap,
            LoadingValue = LoadingValue.Loaded,
        };

        return state with { TransactionDetails = state.TransactionDetails.SetItem(txId, newState) };
    }

    /// <summary>
    /// Walks the records from last to first and pairs each one with its asset's running balance.
    /// After a staking-deposit record, its amount is subtracted, so records before it get the
    /// reduced figure. For example, with a balance of 10 and records [A: 2, B: staking deposit 3],
    /// B gets 10, the balance drops to 7, and A gets 7.
    /// </summary>
    private static RecordBalanceDetails GetRecordBalanceDetails(
        TransactionBase tx,
        WalletBalanceDetails balances)
    {
        var recordBalanceDetails = new RecordBalanceDetails();

        // Without balances, every record is left without a balance.
        if (balances == null) return recordBalanceDetails;

        var balanceDict = balances.Balances;
        for (var i = tx.Records.Count - 1; i >= 0; i--)
        {
            var record = tx.Records[i];
            var cur = record.Asset;

            // Records whose asset has no balance entry are skipped and get no balance.
            if (balanceDict.TryGetValue(cur, out var balance))
            {
                // The record is paired before its own staking deposit is subtracted, so a deposit
                // sees the balance that still includes it.
                recordBalanceDetails.AddBalance(record, balance);
                var newBalance = record.HasTag(Tag.StakingDeposit) ? balanceDict[cur] - record.Amount : balanceDict[cur];
                // The updated dictionary is kept only in the local, so the action's
                // WalletBalanceDetails is not altered.
                balanceDict = balanceDict.SetItem(cur, newBalance);
            }
        }

        return recordBalanceDetails;
    }

    public class LoadTransactionDetailsRequestReducer : Reducer<TransactionDetailsState,
        LoadTransactionDetailsActionRequest>
    {
        public override TransactionDetailsState Reduce(TransactionDetailsState state,
            LoadTransactionDetailsActionRequest action)
        {
            state.TransactionDetails.TryGetValue(action.Transaction.Id, out var transactionDetails);

            // A first request for a transaction creates an empty entry so that the Loading flag
            // has somewhere to live.
            transactionDetails ??= new TransactionDetails();
            var updated = transactionDetails with
            {
                LoadingValue = LoadingValue.Loading
            };

            return state with { TransactionDetails = state.TransactionDetails.SetItem(action.Transaction.Id, updated) };
        }
    }
}

/*
 * Reacts to a transaction being expanded by dispatching the loads that fill its details:
 * transaction details, taxable state and capital gains breakdown are requested every time.
 * Deposits, withdrawals and transactions spanning more than one platform account also get address
 * label requests, only for records whose label is not yet held in TransactionDetailsState.
 * Everything is fire-and-forget dispatching, so a completed task is returned without awaiting any
 * load.
 */
using DorvoVan.UI.State.Features.Global.Assets.Enums;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using DorvoVan.TransactionModel;
using DorvoVan.UI.State.Features.Individual.Classify.Services.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadCapitalGainsBreakdown;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadRecordLabel;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTaxable;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionDetails;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Services;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.ExpandTransaction;

using Blockchain = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;

public class ExpandTransactionEffect : Effect<ExpandTransactionAction>
{
    private IClassificationProvider _classificationProvider;
    private IState<TransactionDetailsState> _transactionDetailsState;
    private IStateUtils _stateUtils;

    public ExpandTransactionEffect(IClassificationProvider classificationProvider,
        IState<TransactionDetailsState> transactionDetailsState, IStateUtils stateUtils)
    {
        _classificationProvider = classificationProvider;
        _transactionDetailsState = transactionDetailsState;
        _stateUtils = stateUtils;
    }

    public override Task HandleAsync(ExpandTransactionAction action, IDispatcher dispatcher)
    {
        var transaction = action.Transaction;

        dispatcher.Dispatch(new LoadTransactionDetailsActionRequest { Transaction = transaction });

        // Dispatch action to load taxable state
        dispatcher.Dispatch(new LoadTaxableRequestAction { Transaction = transaction });

        dispatcher.Dispatch(new LoadCapitalGainsBreakdownRequest { TransactionId = transaction.Id, Transaction = transaction });

        // Only fetch export names for transactions that can export record labels
        var classifications = _classificationProvider.GetClassifications(transaction, true);

        // A null PlatformAccountIds makes the count comparison false, so it never qualifies on its
        // own; a count of 2 qualifies even when the classifications contain neither Deposit nor
        // Withdrawal.
        bool isDepositOrWithdrawal = classifications.Any(
            x => x == Classifications.Deposit || x == Classifications.Withdrawal) || (transaction.PlatformAccountIds?.Count > 1);

        if (!isDepositOrWithdrawal) return Task.CompletedTask;

        // Pairs each record with its resolved blockchain and keeps only those with a non-empty
        // address, a resolved blockchain and no cached label; the query is lazy and runs when the
        // loop below enumerates it.
        IEnumerable<(TransactionRecord Record, Blockchain? RecordBlockchainId)> recordsWithBlockchain = transaction.Records
        .Select(r => (Record: r, RecordBlockchainId: _stateUtils.GetBlockchainPlatformForRecord(r)))
        .Where(o => !string.IsNullOrEmpty(o.Record.Address) && o.RecordBlockchainId.HasValue &&
                    !_transactionDetailsState.Value.TryGetAddressLabel(o.Record, o.RecordBlockchainId.Value,
                        out _));

        // Dispatch action to load record lables
        foreach (var (Record, RecordBlockchainId) in recordsWithBlockchain.DistinctBy(o => (o.Record.Address, o.RecordBlockchainId)))
        {
            // DistinctBy sends one request per address and blockchain pair even when several
            // records share it, and Value cannot be null because the filter required HasValue.
            dispatcher.Dispatch(new LoadRecordLabelRequestAction()
            {
                Record = Record,
                Blockchain = RecordBlockchainId!.Value
            });
        }

        return Task.CompletedTask;
    }
}

/*
 * Builds the local transaction view model from a service TxResult. It first converts the raw
 * transaction through the base adapter, then adds the result's metadata, stashed copies and
 * balance entries, each converted by its own injected adapter. Records are reordered so that
 * records carrying certain tags come first. The conversion is one-way, and ToRemote throws.
 */
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using System;
using System.Collections.Immutable;
using System.Linq;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters
{
    using DorvoVan.UI.State.Features.Individual.Transactions.Models;
    using TransactionsService = DorvoVan.UI.API.Clients.TransactionsService;

    public class TransactionAdapter : IAdapter<Transaction, TxResult>
    {
        private readonly IAdapter<TransactionBase, TransactionsService.Transaction> _transactionBaseAdapter;
        private readonly IAdapter<StashedTransaction, TransactionsService.StashedTransaction> _stashedTransactionAdapter;
        private readonly IAdapter<BalanceEntry, TransactionsService.BalanceEntry> _balanceEntryAdapter;

        public TransactionAdapter(
            IAdapter<TransactionBase, TransactionsService.Transaction> transactionBaseAdapter,
            IAdapter<StashedTransaction, TransactionsService.StashedTransaction> stashedTransactionAdapter,
            IAdapter<BalanceEntry, TransactionsService.BalanceEntry> balanceEntryAdapter)
        {
            _transactionBaseAdapter = transactionBaseAdapter;
            _stashedTransactionAdapter = stashedTransactionAdapter;
            _balanceEntryAdapter = balanceEntryAdapter;
        }

        public Transaction ToLocal(TxResult remote)
        {
            // The base adapter supplies the core fields and the records, each with InitialIndex
            // already set, so the reordering below does not lose a record's original dictionary
            // key.
            var transactionBase = _transactionBaseAdapter.ToLocal(remote.Transaction);
            var metadata = remote.Metadata;

            // metadata and remote.Metadata are the same object. Optional metadata lists that
            // arrive null stay null instead of becoming empty, while StashedTransactions is
            // enumerated directly and so must be present. PlatformAccountIds are parsed with
            // Guid.Parse, which throws FormatException on any malformed id.
            var transaction = new Transaction()
            {
                Id = transactionBase.Id,
                BlockchainTransactionId = transactionBase.BlockchainTransactionId,
                PlatformTransactionId = transactionBase.PlatformTransactionId,
                ReferenceId = transactionBase.ReferenceId,
                Classification = transactionBase.Classification,
                Records = [.. transactionBase.Records.OrderBy(GetRecordOrder)],
                Protocol = transactionBase.Protocol,
                HistoricalPrices = transactionBase.HistoricalPrices,
                Description = transactionBase.Description,
                Metadata = transactionBase.Metadata,
                Edited = metadata.Edited,
                Ignored = metadata.Ignored,
                UpdatedAt = remote.UpdatedAt,
                NoteCount = metadata.NoteCount,
                StashedTransactions = [.. remote.StashedTransactions.Select(o => _stashedTransactionAdapter.ToLocal(o))],
                AssetBalances = remote.Metadata.AssetBalances?.Select(o => _balanceEntryAdapter.ToLocal(o)).ToImmutableList(),
                AssetPoolBalances = remote.Metadata.AssetPoolBalances?.Select(o => _balanceEntryAdapter.ToLocal(o)).ToImmutableList(),
                InflowAssetIds = remote.Metadata.InflowAssetIds?.ToImmutableList(),
                OutflowAssetIds = remote.Metadata.OutflowAssetIds?.ToImmutableList(),
                PlatformAccountIds = remote.Metadata.PlatformAccountIds?.Select(Guid.Parse).ToImmutableList(),
                IsManual = metadata.ManuallyCreated,
                IsFrozen = metadata.Frozen
            };

            return transaction;

            // Ranks a record by the first tag that matches in this order, so a record tagged both
            // Staking and ExchangeCheck ranks 0. OrderBy is stable, so records of equal rank keep
            // their order from the base records. For example, records ranked Staking 4, Unknown 1
            // and untagged 5 sort into Unknown, Staking, untagged.
            static int GetRecordOrder(TransactionRecord record)
            {
                return record switch
                {
                    var r when r.HasTag(Common.Enums.Tag.ExchangeCheck) => 0,
                    var r when r.HasTag(Common.Enums.Tag.Unknown) => 1,
                    var r when r.HasTag(Common.Enums.Tag.UnsupportedPlatformAccount) => 2,
                    var r when r.HasTag(Common.Enums.Tag.UnsupportedCurrency) => 3,
                    var r when r.HasTag(Common.Enums.Tag.Staking) => 4,
                    _ => 5
                };
            }
        }

        public TxResult ToRemote(Transaction local)
        {
            throw new System.NotSupportedException();
        }
    }
}

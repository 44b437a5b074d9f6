/*
 * Decides which classification actions the classify screen allows, reading the current selection
 * from ClassifyState, asset metadata from AssetsState and candidate classifications from
 * IClassificationProvider. Store values are read at call time, so each answer reflects the latest
 * dispatched state. Selection has two modes: an explicit id list, or select-all minus an exclusion
 * list. Bulk options are found by intersecting per-transaction candidates. Merge options come from
 * record counts, asset names, platform accounts, blockchains and tagged amounts across the
 * selected transactions.
 */
using System.Collections.Immutable;
using DorvoVan.Numerics;
using DorvoVan.TransactionModel;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Classify.Services.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

using Fluxor;

using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Classify.Store;

namespace DorvoVan.UI.State.Features.Individual.Classify.Services;

public class ClassifyModeProvider : IClassifyModeProvider
{
    /// <summary>
    /// Tolerance for the relative amount discrepancy in the Transfer merge check.
    /// </summary>
    private readonly BigDecimal _allowedTransferDiscrepancyValue = 1 * new BigDecimal(1, -2);
    private readonly IState<ClassifyState> _classifyState;
    private readonly IState<AssetsState> _assetsState;
    private readonly IClassificationProvider _classificationProvider;

    public ClassifyModeProvider(IState<ClassifyState> classifyState, IState<AssetsState> assetsState, IClassificationProvider classificationProvider)
    {
        _classifyState = classifyState;
        _assetsState = assetsState;
        _classificationProvider = classificationProvider;
    }

    /// <summary>
    /// A new set is built on every read, and the complex margin and leverage classifications are
    /// folded in.
    /// </summary>
    private static IEnumerable<Classification> UnclassifiableTransactionTypes =>
        new HashSet<Classification>
            {
                Classifications.Failure,
                Classifications.Fee,
                Classifications.FiatBuy,
                Classifications.FiatSell,
                Classifications.BankruptcyLiquidation,
                Classifications.BankruptcyRecovery,
                Classifications.ManualPosition
            }
            .Union(ComplexClassifications);

    private static IEnumerable<Classification> ComplexClassifications =>
        new HashSet<Classification>
        {
            Classifications.LeveragedBuy,
            Classifications.LeveragedSell,
            Classifications.MarginGain,
            Classifications.MarginInterestFee
        };

    /// <summary>
    /// A transaction is classifiable only if it is neither a fiat deposit or withdrawal nor one of
    /// the fixed unclassifiable types.
    /// </summary>
    public bool TransactionIsClassifiable(Transaction transaction)
    {
        return !TransactionIsGenericFiat(transaction) && !UnclassifiableTransactionTypes.Contains(transaction.Classification);
    }

    public bool TransactionIsSelected(Transaction transaction)
    {
        // Without select-all, only listed ids count. With select-all, everything counts except
        // excluded ids, so id 5 in ExcludedTransactionIds reads as unselected.
        return !_classifyState.Value.SelectAllToggled
            ? _classifyState.Value.SelectedTransactionIds.Contains(transaction.Id)
            : !_classifyState.Value.ExcludedTransactionIds.Contains(transaction.Id);
    }

    private bool TransactionIsGenericFiat(TransactionBase transaction)
    {
        // Assets missing from AssetsState yield null and are not treated as fiat.
        return transaction.Records.Any(r => _assetsState.Value.GetAsset(r.Asset)?.IsFiat == true) &&
               (transaction.Classification == Classifications.Deposit || transaction.Classification == Classifications.Withdrawal);
    }

    public ISet<Classification> BulkClassificationOptionsByTransaction(IImmutableDictionary<long, Transaction> transactionsById)
    {
        // The result starts empty and stays empty when no selected id is found in
        // transactionsById.
        var intersection = new HashSet<Classification>();

        foreach (var transactionId in _classifyState.Value.SelectedTransactionIds)
        {
            if (!transactionsById.TryGetValue(transactionId, out var transaction)) continue;

            // Only the first found transaction seeds the set. Later ones narrow it, and an empty
            // seed stops the loop below.
            if (intersection.Count == 0)
            {
                intersection = intersection
                    .Union(_classificationProvider.GetClassifications(transaction, true, true))
                    .ToHashSet();
            }
            else
            {
                intersection.IntersectWith(_classificationProvider.GetClassifications(transaction, true, true));
            }

            // Once no option is shared, later transactions cannot add any, so the loop stops.
            if (intersection.Count == 0)
                break;
        }

        return intersection;
    }

    public ISet<Classification> BulkClassificationOptionsByFilter(IImmutableSet<Classification> classifications)
    {
        // An empty filter offers every classification except the complex ones.
        if (!classifications.Any())
        {
            return Classifications.All.Except(ComplexClassifications).ToHashSet();
        }

        var intersection = new HashSet<Classification>();

        foreach (var classification in classifications)
        {
            // Each filter classification is stood in for by a generic transaction, so candidates
            // depend on classification alone.
            var transaction = TransactionBase.GenericTransaction(classification);
            var transactionClassifications = _classificationProvider.GetClassifications(transaction, true, true);

            if (intersection.Count == 0)
            {
                intersection = intersection
                    .Union(transactionClassifications)
                    .ToHashSet();
            }
            else
            {
                intersection.IntersectWith(transactionClassifications);
            }

            // Disjoint filters fall back to the full non-complex list rather than offering
            // nothing. For example, with candidates {X,Y} then {Z}, the result is the full list.
            if (intersection.Count == 0)
            {
                intersection = Classifications.All.Except(ComplexClassifications).ToHashSet();
                break;
            }
        }

        return intersection;
    }

    public bool CanIncludeSelectedTransactions(IImmutableDictionary<long, Transaction> transactionsById)
    {
        return AllSelectedTransactionsMatchActiveState(transactionsById);
    }

    public bool CanIgnoreSelectedTransactions(IImmutableDictionary<long, Transaction> transactionsById)
    {
        return AllSelectedTransactionsMatchActiveState(transactionsById, false);
    }

    /// <summary>
    /// Include requires every selected transaction to be ignored (ignored = true). Ignore requires
    /// none to be ignored.
    /// </summary>
    private bool AllSelectedTransactionsMatchActiveState(IImmutableDictionary<long, Transaction> transactionsById, bool ignored = true)
    {
        // Ids missing from transactionsById are skipped, and an empty selection yields true.
        return _classifyState.Value.SelectedTransactionIds.Aggregate(true,
            (allTxMatch, txId) =>
                transactionsById.TryGetValue(txId, out var transaction)
                    ? allTxMatch && transaction.Ignored == ignored
                    : allTxMatch);
    }

    public ISet<Classification> GetMergeTransactionsClassifications(
        IImmutableDictionary<long, Transaction> transactionsById)
    {
        var transactions = new List<Transaction>();
        var classifications = new List<Classification>();
        var debitAssetsCount = 0;
        var creditAssetsCount = 0;

        foreach (var selectedTransactionId in _classifyState.Value.SelectedTransactionIds)
        {
            // A single unknown id rules out every merge option.
            if (!transactionsById.TryGetValue(selectedTransactionId, out var selectedTransaction))
            {
                return ImmutableHashSet<Classification>.Empty;
            }

            transactions.Add(selectedTransaction);
            debitAssetsCount += selectedTransaction.Debits.Count;
            creditAssetsCount += selectedTransaction.Credits.Count;
        }

        // A merge needs at least two transactions and, across them, at least one debit and one
        // credit.
        if (transactions.Count < 2 || debitAssetsCount == 0 || creditAssetsCount == 0)
        {
            return ImmutableHashSet<Classification>.Empty;
        }


        // With at least one record on each side, three or more records means some side has
        // several, for example 2 debits and 1 credit.
        if (debitAssetsCount + creditAssetsCount >= 3)
        {
            if (debitAssetsCount > 1 || creditAssetsCount > 1)
            {
                classifications.Add(Classifications.CompositeSwap);
            }
        }

        // Sorting by asset name lets the debit and credit name lists be compared in order below.
        var groupedDebits = transactions
            .SelectMany(o => o.Debits)
            .OrderBy(o => o.Asset)
            .ToList();

        var groupedCredits = transactions
            .SelectMany(o => o.Credits)
            .OrderBy(o => o.Asset)
            .ToList();

        var allRecords = groupedDebits.Concat(groupedCredits).ToList();

        // This list can contain nulls for assets unknown to AssetsState. A null counts as one
        // distinct asset and one blockchain id.
        var assets = allRecords.Select(x => _assetsState.Value.GetAsset(x.Asset)).ToList();
        
        var distinctAssets = assets.ToHashSet();
        
        var blockchains = assets.Select(o => o?.BlockchainId).ToHashSet();
        
        // Transactions without PlatformAccountIds contribute no accounts.
        var transactionAccountIdsUnion = transactions.SelectMany(t => t.PlatformAccountIds ?? ImmutableArray<Guid>.Empty).ToHashSet();
        
        // This is true when the sorted names match one for one, for example debits [A, B] and
        // credits [A, B].
        var sameAssetNames = groupedDebits.Select(d => d.Asset)
            .SequenceEqual(groupedCredits.Select(c => c.Asset));

        // Only records tagged StakeRewards or Fee are checked, grouped by asset. A record with
        // both tags fails its group. If no record carries either tag, All returns true.
        var debitsCreditsPairsWithinAllowedAmountDiscrepancy =
            allRecords.Where(r => 
                    r.Tags.Any(o => o is Tag.StakeRewards or Tag.Fee))
                .GroupBy(o => o.Asset)
                .All(groupRecords =>
                {
                    BigDecimal negativeAssetAmount = BigDecimal.Zero,
                        positiveAssetAmount = BigDecimal.Zero;

                    foreach (var record in groupRecords)
                    {
                        if (record.HasTag(Tag.StakeRewards))
                        {
                            if (record.HasTag(Tag.Fee))
                                return false;
                            negativeAssetAmount += record.Amount;
                        }
                        else if (record.HasTag(Tag.Fee))
                        {
                            positiveAssetAmount += record.Amount;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    // With no Fee amount, the StakeRewards sum is itself the discrepancy.
                    // Otherwise it is |(neg + pos) / pos| truncated to 6 places. For example, neg
                    // = -100 and pos = 99.5 give about 0.005025.
                    var discrepancy = positiveAssetAmount == BigDecimal.Zero
                        ? negativeAssetAmount
                        : BigDecimal.DivideTrunc(negativeAssetAmount + positiveAssetAmount, positiveAssetAmount, 6).Absolute();

                    return discrepancy <= _allowedTransferDiscrepancyValue;
                });

        // Transfer needs matching debit and credit counts, exactly two distinct platform accounts
        // in total, identical sorted asset names and passing amount groups.
        var allowedMergeByAmounts = debitAssetsCount == creditAssetsCount && transactionAccountIdsUnion.Count == 2 && sameAssetNames && debitsCreditsPairsWithinAllowedAmountDiscrepancy;

        if (allowedMergeByAmounts)
        {
            classifications.Add(Classifications.Transfer);
        }
        

        // Bridge needs exactly two distinct assets. Either every record's asset sits on a
        // different blockchain id (set size equals record count), or no blockchain id is known at
        // all.
        var allBlockchainAssets = distinctAssets.Count == 2 &&
                                  (blockchains.Count == allRecords.Count ||
                                   blockchains.All(id => id is null));

        if (allBlockchainAssets)
        {
            classifications.Add(Classifications.Bridge);
        }

        // CoinToCoinTrade needs exactly two distinct assets, at least one positive amount and no
        // asset marked fiat.
        var hasCoinToCoinMergeOnly = distinctAssets.Count == 2
                                     && allRecords.Any(r => r.Amount > 0)
                                     && !assets.Any(o => o?.IsFiat == true);

        if (hasCoinToCoinMergeOnly)
            classifications.Add(Classifications.CoinToCoinTrade);

        // Several merge classifications can apply at once, and an empty set means none do.
        return classifications.ToImmutableHashSet();
    }
}

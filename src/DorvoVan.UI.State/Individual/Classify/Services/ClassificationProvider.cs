/*
 * Suggests which classifications a transaction could be switched to, based on its current
 * classification and on how many credit and debit records it has. The constructor builds a table
 * from classification id to an expected shape, which sets count bounds for credits, debits, fees
 * and fiat assets. Every shape test goes through ValidForShape, which looks up that table and
 * calls ClassificationShape.IsValid. GetClassifications picks a candidate family from the current
 * classification and adds Mint or HardForkIncome only when the counts fit. For classifications it
 * does not recognise, it tests every shape instead, and Mint checks also read the asset store to
 * find NFT credits.
 */
using System.Collections.Immutable;
using Fluxor;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Classify.Services.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.TransactionModel;

namespace DorvoVan.UI.State.Features.Individual.Classify.Services;

public class ClassificationProvider : IClassificationProvider
{
    public ClassificationProvider(IState<AssetsState> assetsState)
    {
        _assetsState = assetsState;
        // BuildExpectedShapesById inserts with Dictionary.Add, so a classification id that appears
        // in two groups makes this constructor throw.
        _expectedShapesById = BuildExpectedShapesById();
    }

    private readonly IState<AssetsState> _assetsState;
    private readonly IDictionary<int, ClassificationShape> _expectedShapesById;

    /// <summary>
    /// Returns the candidate set for a transaction. Example: a Deposit with includeGeneric and
    /// removeTransactionClassification both true gets the deposit family plus Deposit, and Mint or
    /// HardForkIncome when the counts fit. It then loses Deposit, and since neither Deposit nor
    /// Withdrawal remains, Unknown is added.
    /// </summary>
    public ISet<Classification> GetClassifications(Transaction transaction, bool includeGeneric = false,
        bool removeTransactionClassification = true)
    {
        ISet<Classification> results = new HashSet<Classification>();

        // These counts feed the Mint and HardForkIncome shape checks in the known-family branches
        // below.
        var numCredits = transaction.Records.Count(o => o.IsCredit());
        var numDebits = transaction.Records.Count(o => o.IsDebit(false));

        // Fiat buy and sell transactions get no alternatives, before any other check runs.
        if (FiatBuySellClassificationTypes.Contains(transaction.Classification))
            return results;

        // Merged transactions skip the shape checks and the removal step below, so the returned
        // set includes the current classification; CoinToCoinTrade and Bridge are offered as swaps
        // for each other.
        if (transaction.MergedTransaction)
        {
            if (Classifications.CoinToCoinTrade == transaction.Classification
                || Classifications.Bridge == transaction.Classification)
                return new HashSet<Classification> { Classifications.Bridge, Classifications.CoinToCoinTrade };

            return new HashSet<Classification> { transaction.Classification };
        }

        // Classification.Value is the key into the known-id dictionaries.
        if (Classifications.KnownIncomingTransactions.ContainsKey(transaction.Classification.Value)
            || transaction.Classification == Classifications.Deposit)
        {
            results = GetClassificationsFromMap(Classifications.Deposit, includeGeneric)
                .AppendIf(IsMintShape(transaction.Credits, numDebits), Classifications.Mint)
                .AppendIf(IsHardForkShape(numCredits, numDebits), Classifications.HardForkIncome);
        }
        else if (Classifications.KnownOutgoingTransactions.ContainsKey(transaction.Classification.Value)
                 || transaction.Classification == Classifications.Withdrawal)
        {
            results = GetClassificationsFromMap(Classifications.Withdrawal, includeGeneric);
        }
        else if (Classifications.KnownSpotTrades.ContainsKey(transaction.Classification.Value))
        {
            // Spot trades may move between trade and liquidity types whatever their counts; only
            // Mint depends on the shape.
            results = new HashSet<Classification>
                {
                    Classifications.CoinToCoinTrade,
                    Classifications.AddLiquidity,
                    Classifications.RemoveLiquidity
                }
                .AppendIf(IsMintShape(transaction.Credits, numDebits), Classifications.Mint);
        }
        else
        {
            // Any other classification is matched purely by record counts.
            results = GetUnknownClassifications(transaction);
        }

        if (removeTransactionClassification)
            results.Remove(transaction.Classification);

        // Unknown is offered only when includeGeneric is set and no generic Deposit or Withdrawal
        // survived the removal step.
        if (includeGeneric
            && !results.Contains(Classifications.Deposit)
            && !results.Contains(Classifications.Withdrawal))
            results.Add(Classifications.Unknown);

        return results;
    }

    private bool IsDepositShape(int credits, int debits) => ValidForShape(Classifications.Deposit, credits, debits);
    private bool IsWithdrawalShape(int credits, int debits) => ValidForShape(Classifications.Withdrawal, credits, debits);

    private bool IsAddLiquidityShape(int credits, int debits) =>
        ValidForShape(Classifications.AddLiquidity, credits, debits);

    private bool IsRemoveLiquidityShape(int credits, int debits) =>
        ValidForShape(Classifications.RemoveLiquidity, credits, debits);

    private bool IsCompositeSwapShape(int credits, int debits) =>
        ValidForShape(Classifications.CompositeSwap, credits, debits);

    private bool IsCoinTradeShape(int credits, int debits) =>
        ValidForShape(Classifications.CoinToCoinTrade, credits, debits);

    /// <summary>
    /// Mint needs the Mint shape (at least one credit, at most one debit) and at least one credited
    /// asset that the asset store marks as NFT. A credit whose asset is not found counts as not
    /// NFT.
    /// </summary>
    private bool IsMintShape(IImmutableList<TransactionRecord> credits, int debits) =>
        ValidForShape(Classifications.Mint, credits.Count, debits)
        && credits.Any(
            o => _assetsState.Value.GetAsset(o.Asset)?.IsNft == true);

    private bool IsHardForkShape(int credits, int debits) =>
        ValidForShape(Classifications.HardForkIncome, credits, debits);

    /// <summary>
    /// Recounts from transaction.Records instead of taking the caller's counts. Each shape test
    /// adds its candidates on its own. For example, one credit and no debits collects the deposit
    /// family with Deposit, HardForkIncome (exactly one credit), and Mint if an NFT is credited.
    /// The current classification is kept unless it is Unknown, Deposit or Withdrawal.
    /// </summary>
    private ISet<Classification> GetUnknownClassifications(
        Transaction transaction)
    {
        var numCredits = transaction.Records.Count(o => o.IsCredit());
        var numDebits = transaction.Records.Count(o => o.IsDebit(false));

        var results = new HashSet<Classification>()
            .ConcatIf(IsDepositShape(numCredits, numDebits), GetClassificationsFromMap(Classifications.Deposit, true))
            .ConcatIf(IsWithdrawalShape(numCredits, numDebits),
                GetClassificationsFromMap(Classifications.Withdrawal, true))
            .AppendIf(IsAddLiquidityShape(numCredits, numDebits), Classifications.AddLiquidity)
            .AppendIf(IsRemoveLiquidityShape(numCredits, numDebits), Classifications.RemoveLiquidity)
            .AppendIf(IsCompositeSwapShape(numCredits, numDebits), Classifications.CompositeSwap)
            .AppendIf(IsCoinTradeShape(numCredits, numDebits), Classifications.CoinToCoinTrade)
            .AppendIf(IsMintShape(transaction.Credits, numDebits), Classifications.Mint)
            .AppendIf(IsHardForkShape(numCredits, numDebits), Classifications.HardForkIncome)
            .AppendIf(!UnknownClassificationTypes.Contains(transaction.Classification), transaction.Classification);

        return results;
    }

    /// <summary>
    /// Only Deposit and Withdrawal have families. Any other key yields an empty set, without the
    /// classification itself even when includeGeneric is true.
    /// </summary>
    private static ISet<Classification> GetClassificationsFromMap(Classification classification, bool includeGeneric)
    {
        _classificationsMap.TryGetValue(classification, out var genericClassifications);

        if (genericClassifications is null) return ImmutableHashSet<Classification>.Empty;
        return genericClassifications.AppendIf(includeGeneric, classification);
    }


    /// <summary>
    /// Each access builds a new list; the same holds for FiatBuySellClassificationTypes.
    /// </summary>
    public static IImmutableList<Classification> UnknownClassificationTypes => new List<Classification>
    {
        Classifications.Unknown,
        Classifications.Deposit,
        Classifications.Withdrawal
    }.ToImmutableList();

    public static ImmutableList<Classification> FiatBuySellClassificationTypes => new List<Classification>
    {
        Classifications.FiatBuy,
        Classifications.FiatSell
    }.ToImmutableList();

    /// <summary>
    /// KnownSpotTrades - FiatBuySellClassificationTypes
    /// </summary>
    public static ImmutableList<Classification> TradeClassificationTypes =>
        Classifications.KnownSpotTrades.Values
            .Where(c => FiatBuySellClassificationTypes.All(f => f != c))
            .ToImmutableList();


    /// <summary>
    /// An id with no entry gets a default shape whose bounds accept any credit and debit counts, so
    /// ValidForShape returns true for unlisted classifications.
    /// </summary>
    public ClassificationShape GetExpectedClassificationShapeForId(int classificationId)
    {
        _expectedShapesById.TryGetValue(classificationId, out var shape);
        return shape ?? new ClassificationShape();
    }

    /// <summary>
    /// Only Deposit and Withdrawal have merge hints; every other classification gets an empty list.
    /// </summary>
    public IEnumerable<Classification> GetMergeHintsForClassification(Classification classification)
    {
        if (classification == Classifications.Deposit || classification == Classifications.Withdrawal)
            return new List<Classification> { Classifications.Bridge, Classifications.Transfer };

        return new List<Classification>();
    }

    /// <summary>
    /// No fee count is passed, so fee limits in the table, such as MinFees for Fee and Failure, are
    /// not checked here.
    /// </summary>
    private bool ValidForShape(Classification classification, int credits, int debits) =>
        GetExpectedClassificationShapeForId(classification.Value).IsValid(credits, debits);

    /// <summary>
    /// Maps each generic parent to the specific classifications offered under it.
    /// </summary>
    private static readonly IImmutableDictionary<Classification, ISet<Classification>> _classificationsMap =
        new Dictionary<Classification, ISet<Classification>>
        {
            {
                Classifications.Withdrawal,
                new HashSet<Classification>
                {
                    Classifications.OutgoingGift,
                    Classifications.Payment,
                    Classifications.CasualtyLoss,
                    Classifications.Theft,
                    Classifications.InvestmentLoss
                }
            },
            {
                Classifications.Deposit,
                new HashSet<Classification>
                {
                    Classifications.AirdropIncome,
                    Classifications.Income,
                    Classifications.IncomingGift,
                    Classifications.InterestIncome,
                    Classifications.MiningIncome,
                    Classifications.StakingIncome,
                    Classifications.Reward,
                    Classifications.RoyaltyIncome
                }
            }
        }.ToImmutableDictionary();

    /// <summary>
    /// Ids must be unique across all groups below, since a repeated Add throws ArgumentException.
    /// </summary>
    private IDictionary<int, ClassificationShape> BuildExpectedShapesById()
    {
        var result = new Dictionary<int, ClassificationShape>();
        // HardForkIncome is filtered out here and given its stricter one-credit shape below;
        // without the filter, that second Add would throw.
        foreach (var classificationId in Classifications.KnownIncomingTransactions.Keys
            .Where(k => k != Classifications.HardForkIncome.Value)
            .Append(Classifications.Deposit.Value))
            result.Add(classificationId, new ClassificationShape { MinCredits = 1, MaxDebits = 0, });

        result.Add(Classifications.HardForkIncome.Value, new ClassificationShape { MinCredits = 1, MaxCredits = 1, MaxDebits = 0 });

        // Outgoing types and Withdrawal need at least one debit and no credits.
        foreach (var classificationId in Classifications.KnownOutgoingTransactions.Keys.Append(Classifications.Withdrawal.Value))
            result.Add(classificationId, new ClassificationShape { MinDebits = 1, MaxCredits = 0 });
        
        // Every spot trade is a one-for-one swap. Non-fiat trades allow no fiat asset, and fiat
        // buy and sell need exactly one.
        foreach (var spotTradeClassificationKVP in Classifications.KnownSpotTrades)
        {
            if (!FiatBuySellClassificationTypes.Contains(spotTradeClassificationKVP.Value))
            {
                result.Add(spotTradeClassificationKVP.Key,
                    new ClassificationShape
                        { MinDebits = 1, MaxDebits = 1, MinCredits = 1, MaxCredits = 1, MaxFiatAssets = 0 });
            }
            else
            {
                result.Add(spotTradeClassificationKVP.Key, 
                    new ClassificationShape
                    {
                        MinDebits = 1, MaxDebits = 1,
                        MinCredits = 1, MaxCredits = 1,
                        MinFiatAssets = 1, MaxFiatAssets = 1,
                    }); 
            }
        }
        // Mint allows no debit or one; RemoveLiquidity turns exactly one debit into one or more
        // credits, and AddLiquidity is the reverse.
        result.Add(Classifications.Mint.Value, new ClassificationShape { MinDebits = 0, MaxDebits = 1, MinCredits = 1 });
        result.Add(Classifications.RemoveLiquidity.Value, new ClassificationShape { MinCredits = 1, MinDebits = 1, MaxDebits = 1 });
        result.Add(Classifications.AddLiquidity.Value, new ClassificationShape { MinDebits = 1, MinCredits = 1, MaxCredits = 1 });
        // Example: two debits and one credit pass (sum 3), while one and one fail (sum 2).
        result.Add(Classifications.CompositeSwap.Value, new ClassificationShape { MinDebits = 1, MinCredits = 1, MinCombined = 3 });
        // Fee and Failure move no credited or debited assets and need at least one fee record.
        foreach (var fee in new[] { Classifications.Fee, Classifications.Failure })
            result.Add(fee.Value, new ClassificationShape { MaxCredits = 0, MaxDebits = 0, MinFees = 1 });
        
        result.Add(Classifications.BankruptcyRecovery.Value, new ClassificationShape{ MinCredits = 1, MaxCredits = 1, MinDebits = 1, MaxDebits = 1, MaxFiatAssets = 0, MaxFees = 0});
        result.Add(Classifications.BankruptcyLiquidation.Value, new ClassificationShape{ MinDebits = 1, MaxDebits = 1, MinCredits = 1, MaxCredits = 1, MaxFiatAssets = 0, MaxFees = 0});
        // Leveraged trades are one-for-one with at most one margin gain.
        result.Add(Classifications.LeveragedSell.Value, new ClassificationShape{ MinDebits = 1, MaxDebits = 1, MinCredits = 1, MaxCredits = 1, MaxMarginGains = 1});
        result.Add(Classifications.LeveragedBuy.Value, new ClassificationShape{ MinDebits = 1, MaxDebits = 1, MinCredits = 1, MaxCredits = 1, MaxMarginGains = 1});
        result.Add(Classifications.MarginGain.Value, new ClassificationShape{ MinMarginGains = 1, MaxMarginGains = 1});
        result.Add(Classifications.MarginInterestFee.Value, new ClassificationShape{ MinFees = 1});
        result.Add(Classifications.ManualPosition.Value, new ClassificationShape{ MinDebits = 1, MaxDebits = 1, MinCredits = 1, MaxCredits = 1, MinFiatAssets = 1, MaxFiatAssets = 1});
        return result;
    }
}

// The Value numbers below are this code's own numbering of the classifications: the server's
// classification ids are not known here. They are stable (never reuse or renumber one), and the
// client and the stand-in servers must use the same numbers.
namespace DorvoVan.TransactionModel;

/// <summary>
/// Every classification the client knows, and the groups the classify and filter code works
/// with.
/// </summary>
public static class Classifications
{
    /// <summary>
    /// Classification equality and hashing use only Value, so each number here must be unique. A
    /// repeat would make two classifications equal and collide as keys in the group dictionaries
    /// below.
    /// </summary>
    public static readonly Classification Unknown = new(0, "Unknown");
    public static readonly Classification Deposit = new(1, "Deposit");
    public static readonly Classification Withdrawal = new(2, "Withdrawal");
    public static readonly Classification Transfer = new(3, "Transfer");
    public static readonly Classification Bridge = new(4, "Bridge");
    /// <summary>
    /// ToString returns Name, so the second argument is display text and need not match the field
    /// name.
    /// </summary>
    public static readonly Classification CoinToCoinTrade = new(5, "Crypto To Crypto");
    public static readonly Classification FiatBuy = new(6, "Fiat Buy");
    public static readonly Classification FiatSell = new(7, "Fiat Sell");
    public static readonly Classification TaxableSymbolSwap = new(8, "Taxable Swap");
    /// <summary>
    /// IncomingTrade and OutgoingTrade are not in KnownSpotTrades, which holds only FiatBuy,
    /// FiatSell, CoinToCoinTrade and TaxableSymbolSwap.
    /// </summary>
    public static readonly Classification IncomingTrade = new(9, "Incoming Trade");
    public static readonly Classification OutgoingTrade = new(10, "Outgoing Trade");
    public static readonly Classification IncomingTaxableSwap = new(11, "Incoming Taxable Swap");
    public static readonly Classification OutgoingTaxableSwap = new(12, "Outgoing Taxable Swap");
    public static readonly Classification CompositeSwap = new(13, "Composite Swap");
    public static readonly Classification AddLiquidity = new(14, "Add Liquidity");
    public static readonly Classification RemoveLiquidity = new(15, "Remove Liquidity");
    public static readonly Classification Mint = new(16, "Mint");
    /// <summary>
    /// AirdropIncome through OtherIncome (17 to 26) are exactly the members of
    /// KnownIncomingTransactions, and OutgoingGift through InterestPayment (27 to 32) those of
    /// KnownOutgoingTransactions. The groups list fields by name, so membership does not depend on
    /// these numbers being contiguous.
    /// </summary>
    public static readonly Classification AirdropIncome = new(17, "Airdrop Income");
    public static readonly Classification HardForkIncome = new(18, "Hard Fork");
    public static readonly Classification Income = new(19, "Income");
    public static readonly Classification IncomingGift = new(20, "Incoming Gift");
    public static readonly Classification InterestIncome = new(21, "Interest Income");
    public static readonly Classification MiningIncome = new(22, "Mining Income");
    public static readonly Classification StakingIncome = new(23, "Staking Income");
    public static readonly Classification Reward = new(24, "Reward");
    public static readonly Classification RoyaltyIncome = new(25, "Royalty Income");
    public static readonly Classification OtherIncome = new(26, "Other Income");
    public static readonly Classification OutgoingGift = new(27, "Outgoing Gift");
    public static readonly Classification Payment = new(28, "Payment");
    public static readonly Classification CasualtyLoss = new(29, "Casualty Loss");
    public static readonly Classification Theft = new(30, "Theft Loss");
    public static readonly Classification InvestmentLoss = new(31, "Investment Loss");
    public static readonly Classification InterestPayment = new(32, "Interest Payment");
    /// <summary>
    /// Fee through ReconciliationEvent (33 to 44) are in none of the three group dictionaries, so a
    /// lookup there finds no entry for them.
    /// </summary>
    public static readonly Classification Fee = new(33, "Fee");
    public static readonly Classification NetworkFee = new(34, "Network Fee");
    public static readonly Classification MiscellaneousFee = new(35, "Miscellaneous Fee");
    public static readonly Classification Failure = new(36, "Failed Transaction");
    public static readonly Classification MarginGain = new(37, "Margin Gain");
    public static readonly Classification MarginInterestFee = new(38, "Margin Interest Fee");
    public static readonly Classification LeveragedBuy = new(39, "Leveraged Buy");
    public static readonly Classification LeveragedSell = new(40, "Leveraged Sell");
    public static readonly Classification BankruptcyRecovery = new(41, "Bankruptcy Recovery");
    public static readonly Classification BankruptcyLiquidation = new(42, "Bankruptcy Liquidation");
    public static readonly Classification ManualPosition = new(43, "Manual Position");
    /// <summary>
    /// A new classification takes the next unused number, 45, and must also be added to All by
    /// hand, because All is written out rather than gathered from these fields.
    /// </summary>
    public static readonly Classification ReconciliationEvent = new(44, "Reconciliation Event");

    /// <summary>
    /// Static readonly fields initialise in text order, so All and the group dictionaries must stay
    /// below the fields they read; placed above them, they would read nulls. All lists each of the
    /// 45 classifications once, in Value order, as a plain sequence, so finding one by Value means
    /// scanning it. A duplicate Value inside one group array makes ToDictionary throw while the
    /// type initialises, so the first use of Classifications then fails with a
    /// TypeInitializationException.
    /// </summary>
    public static IEnumerable<Classification> All { get; } =
    [
        Unknown,
        Deposit,
        Withdrawal,
        Transfer,
        Bridge,
        CoinToCoinTrade,
        FiatBuy,
        FiatSell,
        TaxableSymbolSwap,
        IncomingTrade,
        OutgoingTrade,
        IncomingTaxableSwap,
        OutgoingTaxableSwap,
        CompositeSwap,
        AddLiquidity,
        RemoveLiquidity,
        Mint,
        AirdropIncome,
        HardForkIncome,
        Income,
        IncomingGift,
        InterestIncome,
        MiningIncome,
        StakingIncome,
        Reward,
        RoyaltyIncome,
        OtherIncome,
        OutgoingGift,
        Payment,
        CasualtyLoss,
        Theft,
        InvestmentLoss,
        InterestPayment,
        Fee,
        NetworkFee,
        MiscellaneousFee,
        Failure,
        MarginGain,
        MarginInterestFee,
        LeveragedBuy,
        LeveragedSell,
        BankruptcyRecovery,
        BankruptcyLiquidation,
        ManualPosition,
        ReconciliationEvent
    ];

    /// <summary>
    /// Classifications of deposits with a known purpose: credits only, no debits.
    /// </summary>
    public static IReadOnlyDictionary<int, Classification> KnownIncomingTransactions { get; } =
        new[] { AirdropIncome, HardForkIncome, Income, IncomingGift, InterestIncome, MiningIncome, StakingIncome, Reward, RoyaltyIncome, OtherIncome }.ToDictionary(c => c.Value);

    /// <summary>
    /// Classifications of withdrawals with a known purpose: debits only, no credits.
    /// </summary>
    public static IReadOnlyDictionary<int, Classification> KnownOutgoingTransactions { get; } =
        new[] { OutgoingGift, Payment, CasualtyLoss, Theft, InvestmentLoss, InterestPayment }.ToDictionary(c => c.Value);

    /// <summary>
    /// Trades of one asset for another: one debit and one credit.
    /// </summary>
    public static IReadOnlyDictionary<int, Classification> KnownSpotTrades { get; } =
        new[] { FiatBuy, FiatSell, CoinToCoinTrade, TaxableSymbolSwap }.ToDictionary(c => c.Value);
}

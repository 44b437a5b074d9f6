namespace DorvoVan.UI.Common.Enums;

/// <summary>
/// Tag of a transaction record. The numbers are those of the API Tag, since records read from the
/// server are cast to this enum; the other names are spellings of the same eight tags.
/// </summary>
public enum Tag
{
    Unknown = 0,
    Credit = 1,
    Debit = 2,
    PlatformFee = 3,
    NetworkFee = 4,
    Balance = 5,
    Margin = 6,
    MarginGain = 7,

    ExchangeCheck = Unknown,
    UnsupportedCurrency = Unknown,
    UnsupportedPlatformAccount = Unknown,
    NonTaxable = Unknown,
    Rewards = Unknown,

    BasicCredit = Credit,
    AcquisitionOfCoins = Credit,
    Receive = Credit,
    TOKEN_TRANSFER_FROM = Credit,
    Income = Credit,
    Disperse = Credit,
    Staking = Credit,
    StakeRewards = Credit,

    BasicDebit = Debit,
    DisposalOrLossOfCoins = Debit,
    Send = Debit,
    TOKEN_TRANSFER_TO = Debit,
    StakingDeposit = Debit,

    PlatformFees = PlatformFee,
    Fee = PlatformFee,
    TOKEN_FEE = PlatformFee,
    MarginInterestFee = PlatformFee,

    NetworkFees = NetworkFee,
    BLOCKCHAIN_FEE = NetworkFee,

    MarginTrade = Margin,

    MARGIN_GAIN = MarginGain
}

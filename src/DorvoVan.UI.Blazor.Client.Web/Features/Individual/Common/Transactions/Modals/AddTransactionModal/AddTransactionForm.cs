/*
 * Holds the editable state of the add/edit transaction modal as strings and record lists, and
 * validates it with FluentValidation. The second constructor copies an existing Transaction into
 * the form. It turns the transaction's debits, credits, fees and margin entries into TRecord lists
 * with culture-formatted amounts and, when a historical price exists for the asset, a total value.
 * Classification drives the tag sets offered for new records and selects which
 * classification-specific rule blocks the validator applies. The validators take a CultureInfo,
 * either directly or from the Fluxor IndividualState, and the nested record and price validators
 * are attached per list item.
 */
using System.Collections.Immutable;
using System.Globalization;
using DorvoVan.Numerics;
using DorvoVan.TransactionModel;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Common.Constants;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Individual.Classify.Services;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using Fluxor;
using FluentValidation;
using Asset = DorvoVan.UI.State.Features.Global.Assets.Models.Asset;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal;

/// <summary>
/// Mutable form model bound to the modal. Amounts, prices and the timestamp are kept as strings so
/// that culture-specific user input can be validated before parsing.
/// </summary>
public class AddTransactionForm {
    /// <summary>
    /// Declared non-nullable, but the copying constructor can set it to null. The validator
    /// requires it to be a parseable Guid only for forms without a saved original transaction.
    /// </summary>
    public string AccountId { get; set; }
    public string Description { get; set; } = string.Empty;

    /// <summary>
    /// Compared against the Value of entries in Classifications. Null matches no
    /// classification-specific rule, and the NotEmpty rule rejects it.
    /// </summary>
    public int? Classification { get; set; }

    /// <summary>
    /// When filled by the constructor from a transaction, this holds Unix milliseconds as text, for
    /// example "1700000000000".
    /// </summary>
    public string? Timestamp { get; set; }

    public List<TRecord> Sent { get; set; } = [];
    public List<TRecord> Received { get; set; } = [];
    public List<TRecord> Fees { get; set; } = [];

    /// <summary>
    /// Gains and losses are kept in separate lists and merged through AllMarginGains wherever rules
    /// need them together.
    /// </summary>
    public List<TRecord> MarginGains  { get; set; } = [];
    public List<TRecord> MarginLoss { get; set; } = [];

    // Historical prices
    public List<TPriceItem> HistoricalPrices { get; set; } = [];

    // Original transaction
    public Transaction OriginalTransaction { get; }

    /// <summary>
    /// True for a form built with the parameterless constructor, where OriginalTransaction stays
    /// null, and for an original whose Id is null or 0.
    /// </summary>
    public bool IsNewTransaction => OriginalTransaction?.Id is null or 0;

    public bool ManualPositionClassification => Classification == TransactionModel.Classifications.ManualPosition.Value;

    /// <summary>
    /// LeveragedSell, LeveragedBuy and MarginGain switch the sent and received tag sets from
    /// NonTaxable to Margin.
    /// </summary>
    public bool MarginClassification => Classification == TransactionModel.Classifications.LeveragedSell.Value
        || Classification == TransactionModel.Classifications.LeveragedBuy.Value
        || Classification == TransactionModel.Classifications.MarginGain.Value;

    /// <summary>
    /// Builds a new set on every read. ManualPosition gets only Debit; LeveragedBuy gets {Debit,
    /// Margin}; any other classification gets {Debit, NonTaxable}.
    /// </summary>
    public IReadOnlySet<Tag> SentTags =>
        ManualPositionClassification
            ? new HashSet<Tag> { Tag.Debit }
            : new HashSet<Tag> { Tag.Debit, MarginClassification ? Tag.Margin : Tag.NonTaxable };

    /// <summary>
    /// Unlike SentTags, ManualPosition is not special-cased here, so received records always carry
    /// Credit plus Margin or NonTaxable.
    /// </summary>
    public IReadOnlySet<Tag> ReceivedTags =>
        new HashSet<Tag> { Tag.Credit, MarginClassification ? Tag.Margin : Tag.NonTaxable };
    
    /// <summary>
    /// A MarginInterestFee classification yields {MarginInterestFee, NonTaxable}; every other
    /// value, including null, yields {Fee, NonTaxable}.
    /// </summary>
    public IReadOnlySet<Tag> FeeTags =>
        new HashSet<Tag>
        {
            Classification == TransactionModel.Classifications.MarginInterestFee.Value ? Tag.MarginInterestFee : Tag.Fee,
            Tag.NonTaxable
        };

    public IReadOnlySet<Tag> MarginGainTags =>
        new HashSet<Tag> { Tag.MarginGain, Tag.NonTaxable };

    /// <summary>
    /// A new list is built on each read, with gains first and then losses, so changes to it do not
    /// reach MarginGains or MarginLoss.
    /// </summary>
    public List<TRecord> AllMarginGains => MarginGains.Concat(MarginLoss).ToList();

    /// <summary>
    /// Every record kind, in the order sent, received, fees, margin gains, margin losses. The
    /// bankruptcy and margin rules inspect assets and tags across this combined list.
    /// </summary>
    public List<TRecord> AllRecords =>
        Sent
            .Concat(Received)
            .Concat(Fees)
            .Concat(AllMarginGains)
            .ToList();

    /// <summary>
    /// Only sent and received records; fees and margin entries are excluded, so the fiat-count
    /// rules ignore fee assets.
    /// </summary>
    public List<TRecord> NonFeeRecords => Sent.Concat(Received).ToList();

    /// <summary>
    /// Leaves OriginalTransaction null, so the form counts as new and the account rule applies.
    /// </summary>
    public AddTransactionForm() { }

    /// <summary>
    /// The culture provider formats amounts, totals and prices. An explicit timestamp overrides the
    /// transaction's own.
    /// </summary>
    public AddTransactionForm(
        Transaction transaction,
        string? accountId,
        IFormatProvider cultureInfo,
        string? timestamp = null
    ) {
        AccountId = accountId ?? null!;
        var finalTimestamp = timestamp;
        // With no explicit timestamp and no transaction timestamp, Timestamp ends up null and
        // fails the required-timestamp rule.
        if (timestamp == null) {
            var unix = transaction.Timestamp?.ToUnixTimeMilliseconds();
            finalTimestamp = unix?.ToString();
        }

        Timestamp = finalTimestamp;

        // OriginalTransaction and Classification must be assigned before ProcessTransactionRecords
        // runs, because it reads IsNewTransaction, ManualPositionClassification and the tag
        // properties derived from them.
        OriginalTransaction = transaction;
        Classification = transaction.Classification.Value;
        Description = transaction.Description ?? string.Empty;

        // These entries are split below by IsMarginGain and IsMarginLoss; an entry matching
        // neither lands in no list.
        var marginGains = transaction.MarginGains;
        var cultureStringFormat = "N2######";

        // Zero prices are dropped and a null price list becomes empty. The filtered list also
        // feeds the record totals, so an asset whose only price is zero gets no total.
        var historicalPrices = transaction.HistoricalPrices?
                                     .Where(pi => pi.Price != BigDecimal.Zero)
                                     .ToList()
                                 ?? [];

        // The `as` cast passes null to ToStringCustom when the provider is not a CultureInfo. A
        // missing PriceSource becomes the default value of its type.
        HistoricalPrices = historicalPrices
                .Select(priceItem => new TPriceItem {
                    Amount = priceItem.Price.ToStringCustom(cultureStringFormat, cultureInfo as System.Globalization.CultureInfo),
                    Asset = priceItem.AssetId,
                    Source = priceItem.PriceSource.GetValueOrDefault()
                })
                .ToList()
            ;

        // Each list goes through the same mapping and differs only in its source records and
        // record type.
        Sent = ProcessTransactionRecords(transaction.Debits, cultureInfo, historicalPrices, TRecordType.Sent);
        Received = ProcessTransactionRecords(transaction.Credits, cultureInfo, historicalPrices, TRecordType.Received);
        Fees = ProcessTransactionRecords(transaction.Fees, cultureInfo, historicalPrices, TRecordType.Fee);
        MarginGains = ProcessTransactionRecords(marginGains.Where(o => o.IsMarginGain()).ToList(), cultureInfo, historicalPrices, TRecordType.MarginGain);
        MarginLoss = ProcessTransactionRecords(marginGains.Where(o => o.IsMarginLoss()).ToList(), cultureInfo, historicalPrices, TRecordType.MarginLoss);
    }

    /// <summary>
    /// Maps stored records to form records. For a new ManualPosition transaction, it seeds Sent and
    /// Received instead with a single empty record each.
    /// </summary>
    private List<TRecord> ProcessTransactionRecords(
        IList<TransactionRecord> existingRecords,
        IFormatProvider cultureInfo,
        List<PriceItem> priceItems,
        TRecordType recordType
    ) {
        // Only Sent and Received are replaced here. Fees and margin records of a new manual
        // position still fall through to the normal mapping below.
        if (ManualPositionClassification && IsNewTransaction) {
            if (recordType == TRecordType.Sent) {
                return [new TRecord(recordType, SentTags)];
            }

            if (recordType == TRecordType.Received) {
                return [new TRecord(recordType, ReceivedTags)];
            }
        }

        return existingRecords
            .Select(item => {
                // The first price item whose AssetId equals the record's asset supplies the price.
                // A missing item or an empty price string leaves the total null.
                var price = priceItems.Find(hp => hp.AssetId == item.Asset)?.PriceValueStr;
                var priceAsBigDec = !string.IsNullOrEmpty(price) ? BigDecimal.Parse(price) : default(BigDecimal?);
                // The sign is dropped, so stored negative amounts show as positive, and an empty
                // amount becomes 0. For example, "-2.5" with a price of "3" gives an amount of 2.5
                // and a total of 7.5.
                var amount = !string.IsNullOrEmpty(item.AmountValueStr)
                    ? BigDecimal.Parse(item.AmountValueStr).Absolute()
                    : 0;
                
                var total = priceAsBigDec is not null
                    ? amount * priceAsBigDec.Value
                    : default(BigDecimal?);

                // Keeps the tags stored on the transaction record rather than recomputing them
                // from the current classification.
                return new TRecord(recordType, item.Tags) {
                    Asset = item.Asset,
                    Amount = amount.ToStringAllDecimalsNumber(cultureInfo),
                    TotalRecordValue = total?.ToStringAllDecimalsNumber(cultureInfo)
                };
            })
            .ToList();
    }
    
  
    /// <summary>
    /// Validates one sent, received or fee record against the form's culture. The two Amount checks
    /// are separate rules, so each reports its own message.
    /// </summary>
    private class TRecordValidator : CLValidatorBase<TRecord> {
        public TRecordValidator(CultureInfo cultureInfo) {
            RuleFor(o => o.Asset)
                .NotEmpty()
                .WithMessage("Asset is required");

            RuleFor(o => o.Amount)
                .Must(o => BeAValidDecimal(o, cultureInfo))
                .WithMessage("Must be a valid number");

            RuleFor(o => o.Amount)
                .Must(o => BeAValidPositiveDecimal(o, cultureInfo))
                .WithMessage("Must be a number greater than 0");

            // A total is optional; its number check runs only when some text is present.
            When(o => !string.IsNullOrEmpty(o.TotalRecordValue), () => {
                RuleFor(o => o.TotalRecordValue)
                    .Must(o => BeAValidDecimal(o, cultureInfo))
                    .WithMessage("Must be a number");
            });
        }
    }

    /// <summary>
    /// Validates one historical price row. An empty price is accepted and skips the currency check.
    /// </summary>
    private class TPriceItemValidator : CLValidatorBase<TPriceItem>
    {
        public TPriceItemValidator(CultureInfo cultureInfo)
        {
            When(o => !string.IsNullOrEmpty(o.Amount), () => {
                RuleFor(o => o.Amount!)
                    .Must(o => BeAValidCurrencyValue(o, cultureInfo))
                    .WithMessage("{PropertyName} must be a valid positive number");
            });
        }
    }

    /// <summary>
    /// Whole-form validator. Beyond the per-record checks, it requires at least one record in any
    /// list whose Amount text differs from _zero; that rule is attached to Sent, so its message
    /// appears there. The remaining blocks apply only when Classification matches, and several
    /// blocks can apply together.
    /// </summary>
    public class AddTransactionFormValidator : CLValidatorBase<AddTransactionForm> {
        public static DateTimeOffset MinDate => global::DorvoVan.UI.Common.Constants.Constants.Dates.MinimumTransactionDate;

        public static DateTimeOffset MaxDate => global::DorvoVan.UI.Common.Constants.Constants.Dates.MaximumTransactionDate;

        /// <summary>
        /// The invariant text of decimal zero, compared as text against record amounts in the
        /// non-zero-record rule.
        /// </summary>
        private readonly string _zero;

        /// <summary>
        /// Constructor for dependency injection; it reads the culture from the current individual
        /// state.
        /// </summary>
        public AddTransactionFormValidator(IState<IndividualState> individualState
        ) : this(individualState.Value.CultureInfo) { }

        public AddTransactionFormValidator(
            CultureInfo cultureInfo
        ) {
            _zero = 0M.ToString(CultureInfo.InvariantCulture);

            // Classification
            RuleFor(o => o.Classification)
                .NotEmpty();

            // Account checks run only for a form with no original transaction or one whose Id
            // equals 0; other edited transactions skip them.
            When(o => o.OriginalTransaction == null || o.OriginalTransaction?.Id == 0,
                () => {
                    RuleFor(o => o.AccountId)
                        .NotEmpty()
                        .WithMessage("Account is required.")
                        .Must(x => Guid.TryParse(x, out _))
                        .WithMessage("Selected account is not valid");
                });
            
            // Per-record checks cover received, sent and fee records; margin gain and loss records
            // have no per-record validator.
            RuleForEach(x => x.Received)
                .SetValidator(new TRecordValidator(cultureInfo));

            RuleForEach(x => x.Sent)
                .SetValidator(new TRecordValidator(cultureInfo));

            RuleForEach(x => x.Fees)
                .SetValidator(new TRecordValidator(cultureInfo));

            RuleForEach(x => x.HistoricalPrices)
                .SetValidator(new TPriceItemValidator(cultureInfo));

            // Timestamp
            RuleFor(o => o.Timestamp)
                .NotEmpty()
                .WithMessage("Timestamp is required");

            // Bounds come from the shared MinDate and MaxDate constants, and are checked as two
            // separate rules with distinct messages.
            RuleFor(o => o.Timestamp)
                .IsBefore(MaxDate)
                .WithMessage("Timestamp is after maximum allowed date");

            RuleFor(o => o.Timestamp)
                .IsAfter(MinDate)
                .WithMessage("Timestamp is before minimum allowed date");

            // Common
            RuleFor(o => o.Sent)
                .Must((o, _) =>
                    o.Received
                        .Any(r => r.Amount != _zero)
                    || o.Sent
                        .Any(r => r.Amount != _zero)
                    || o.Fees
                        .Any(r => r.Amount != _zero)
                    || o.AllMarginGains
                        .Any(r => r.Amount != _zero)
                )
                .WithMessage("Transaction must have at least 1 non-zero record");
            
            // Fee-only classifications require exactly one fee record and empty Sent and Received
            // lists.
            When(o =>
                    o.Classification == Classifications.Fee.Value
                    || o.Classification == Classifications.NetworkFee.Value
                    || o.Classification == Classifications.Failure.Value,
                () => {
                    RuleFor(o => o.Received)
                        .Must(o => o.Count == 0)
                        .WithMessage("Received Assets must not contain any records");

                    RuleFor(o => o.Sent)
                        .Must(o => o.Count == 0)
                        .WithMessage("Sent Assets must not contain any records");

                    RuleFor(o => o.Fees)
                        .Must(o => o.Count == 1)
                        .WithMessage("Fees must contain a single record");
                });

            // The incoming and outgoing dictionaries are keyed by classification value, so
            // HasValue must be checked before the lookup.
            When(o => o.Classification.HasValue
                      && Classifications.KnownIncomingTransactions.ContainsKey(o.Classification.Value),
                () => {
                    RuleFor(o => o.Received)
                        .Must(o => o.Count > 0)
                        .WithMessage("Received Assets must have at least 1 record");

                    RuleFor(o => o.Sent)
                        .Must(o => o.Count == 0)
                        .WithMessage("Sent Assets must not contain any records");
                });

            // Outgoing classifications mirror the incoming rule: at least one sent record and no
            // received records.
            When(
                o => o.Classification.HasValue &&
                     Classifications.KnownOutgoingTransactions.ContainsKey(o.Classification.Value),
                () => {
                    RuleFor(o => o.Received)
                        .Must(o => o.Count == 0)
                        .WithMessage("Received Assets must not contain any records");

                    RuleFor(o => o.Sent)
                        .Must(o => o.Count > 0)
                        .WithMessage("Sent Assets must have at least 1 record");
                });

            // Deposit requires at least one received record and no sent records.
            When(o => o.Classification == Classifications.Deposit.Value,
                () => {
                    RuleFor(o => o.Received)
                        .Must(o => o.Count > 0)
                        .WithMessage("Received Assets must have at least 1 record");

                    RuleFor(o => o.Sent)
                        .Must(o => o.Count == 0)
                        .WithMessage("Sent Assets must not contain any records");
                });

            // Withdrawal requires at least one sent record and no received records.
            When(o => o.Classification == Classifications.Withdrawal.Value,
                () => {
                    RuleFor(o => o.Received)
                        .Must(o => o.Count == 0)
                        .WithMessage("Received Assets must not contain any records");

                    RuleFor(o => o.Sent)
                        .Must(o => o.Count > 0)
                        .WithMessage("Sent Asset must have at least 1 record");
                });

            // Mint limits Sent and Fees to zero or one record each and leaves Received unchecked.
            When(o => o.Classification == Classifications.Mint.Value,
                () => {
                    RuleFor(o => o.Sent)
                        .Must(o => o.Count is 0 or 1)
                        .WithMessage("Sent Assets must have 0 or 1 record");

                    RuleFor(o => o.Fees)
                        .Must(o => o.Count is 0 or 1)
                        .WithMessage("Fees must have 0 or 1 record");
                });

            // Adding liquidity takes one or more sent assets and yields exactly one received
            // asset.
            When(o => o.Classification == Classifications.AddLiquidity.Value,
                () => {
                    RuleFor(o => o.Received)
                        .Must(o => o.Count == 1)
                        .WithMessage("Received Assets must have 1 record");

                    RuleFor(o => o.Sent)
                        .Must(o => o.Count > 0)
                        .WithMessage("Sent Assets must have at least 1 record");
                });

            // The reverse of AddLiquidity: exactly one sent record and at least one received
            // record.
            When(o => o.Classification == Classifications.RemoveLiquidity.Value,
                 () => {
                     RuleFor(o => o.Received)
                         .Must(o => o.Count > 0)
                         .WithMessage("Received Assets must have at least 1 record");

                     RuleFor(o => o.Sent)
                         .Must(o => o.Count == 1)
                         .WithMessage("Sent Assets must have 1 record");
                 });

            // A null Classification never equals a spot-trade value, so this block applies only to
            // a set classification.
            When(
                o => Classifications.KnownSpotTrades.Any(x => x.Value.Value == o.Classification),
                () => {
                    RuleFor(o => o.Received)
                        .Must(o => o.Count == 1)
                        .WithMessage("Received Assets must have 1 record");

                    RuleFor(o => o.Sent)
                        .Must(o => o.Count == 1)
                        .WithMessage("Sent Assets must have 1 record");
                }
            );

            // The count guards in the condition make First() safe on both lists, so this rule runs
            // only once the one-each rule holds.
            When(o => Classifications.KnownSpotTrades.Any(x => x.Value.Value == o.Classification) && o.Received.Count == 1 && o.Sent.Count == 1,
                () => {
                    // Asset should be different
                    RuleFor(o => o.Sent)
                        .Must((o, _) => o.Sent.First().Asset != o.Received.First().Asset)
                        .WithMessage("Transaction cannot have Received / Sent with the same asset");
                });

            // At least one record on each side and three in total. For example, 2 sent and 1
            // received passes, while 1 and 1 fails.
            When(o => o.Classification == Classifications.CompositeSwap.Value,
                () => {
                    RuleFor(o => o.Received)
                        .Must(o => o.Count > 0)
                        .WithMessage("Received Assets must have at least 1 record");

                    RuleFor(o => o.Sent)
                        .Must(o => o.Count > 0)
                        .WithMessage("Sent Assets must have at least 1 record");

                    RuleFor(o => o.Sent)
                        .Must((o, _) => o.Sent.Count + o.Received.Count > 2)
                        .WithMessage("Transaction must have at least 3 debits or credits");
                });

            // Fiat asset ids are read once, when the validator is constructed, and shared by the
            // fiat rules below.
            var fiatAssets = Asset.Fiat.AssetIds;
            
            // Requires exactly one fiat asset among sent and received records. For example,
            // sending USD for BTC counts 1 and passes, while USD for EUR counts 2 and fails.
            When(
                o => ClassificationProvider.FiatBuySellClassificationTypes.Any(c => c.Value == o.Classification),
                () => {
                    RuleFor(o => o.Sent)
                        .Must((o, _) => o.NonFeeRecords.Count(r => fiatAssets.Contains(r.Asset)) == 1)
                        .WithMessage("Transaction must have at least 1 fiat asset");
                }
            );
            
            // Trade classifications must have no fiat among sent and received records; fee assets
            // are not counted.
            When(
                o => ClassificationProvider.TradeClassificationTypes.Any(c => c.Value == o.Classification),
                () => {
                    RuleFor(o => o.Sent)
                        .Must((o, _) => o.NonFeeRecords.Count(r => fiatAssets.Contains(r.Asset)) == 0)
                        .WithMessage("Transaction must not contain any fiat assets. Fiat Buy/Sell classification should be selected to be able to add fiat assets.");
                }
            );

            // One sent record, one received record and no fees, all on a single asset that is not
            // fiat. Because AllRecords also includes margin entries, a margin record on another
            // asset breaks the same-asset rule.
            When(o => o.Classification == Classifications.BankruptcyRecovery.Value,
                () => {
                    RuleFor(o => o.Sent)
                        .Must(o => o.Count == 1)
                        .WithMessage("Sent Assets must have 1 record");

                    RuleFor(o => o.Received)
                        .Must(o => o.Count == 1)
                        .WithMessage("Received Assets must have 1 record");

                    RuleFor(o => o.Fees)
                        .Must(o => o.Count == 0)
                        .WithMessage("Transaction cannot have fees.");

                    // Asset should be the same
                    RuleFor(o => o.Sent)
                        .Must((form, _) =>
                            form.AllRecords
                                .Select(o => o.Asset)
                                .Distinct()
                                .Count() == 1
                        )
                        .WithMessage("Assets must be the same.");

                    // Asset must not be fiat
                    RuleFor(o => o.Sent)
                        .Must((o, _) => o.NonFeeRecords.Count(r => fiatAssets.Contains(r.Asset)) == 0)
                        .WithMessage("Transaction must not contain any fiat assets.");
                });
            
            
            // Same record counts as a recovery, but the distinct-asset count over all records must
            // not be 1, so sent and received must differ in asset.
            When(o => o.Classification == Classifications.BankruptcyLiquidation.Value,
                () => {
                    RuleFor(o => o.Sent)
                        .Must(o => o.Count == 1)
                        .WithMessage("Sent Assets must have 1 record");

                    RuleFor(o => o.Received)
                        .Must(o => o.Count == 1)
                        .WithMessage("Received Assets must have 1 record");
                    
                    RuleFor(o => o.Fees)
                        .Must(o => o.Count == 0)
                        .WithMessage("Transaction cannot have fees.");

                    // Asset should be different
                    RuleFor(o => o.Sent)
                        .Must((form, _) =>
                            form.AllRecords
                                .Select(o => o.Asset)
                                .Distinct()
                                .Count() != 1
                        )
                        .WithMessage("Assets must be the different.");
                });

            // Leveraged trades need exactly one sent and one received record, exactly one record
            // tagged both Margin and Debit across all lists, and at most one margin gain or loss.
            When(o => o.Classification == Classifications.LeveragedBuy.Value
                        || o.Classification == Classifications.LeveragedSell.Value,
                () => {
                    RuleFor(o => o.AllRecords)
                        .NoDebits()
                        .NoCredits();

                    RuleFor(o => o.AllRecords)
                        .Must(o => o.Count(r => r.HasTag(Tag.Margin) && r.HasTag(Tag.Debit)) == 1)
                        .WithMessage("Transaction must have exactly one margin debit record.");
                    
                    RuleFor(o => o.Sent)
                        .Must(o => o.Count == 1)
                        .WithMessage("Transaction must have exactly one margin debit record.");
                    
                    RuleFor(o => o.Received)
                        .Must(o => o.Count == 1)
                        .WithMessage("Transaction must have exactly one margin credit record.");
                    
                    RuleFor(o => o.AllMarginGains)
                        .Must(o => o.Count <= 1)
                        .WithMessage("Transaction must have at most one margin gain or loss record.");
                });
            
            // A margin gain must have exactly one gain or loss entry, and no record in any list
            // may carry the Margin tag.
            When(o => o.Classification == Classifications.MarginGain.Value,
                () => {
                    RuleFor(o => o.AllRecords)
                        .NoDebits()
                        .NoCredits();

                    RuleFor(o => o.AllRecords)
                        .Must(o => !o.Any(r => r.HasTag(Tag.Margin)))
                        .WithMessage("Transaction must not have have extraneous margin record.");
                    
                    RuleFor(o => o.AllMarginGains)
                        .Must(o => o.Count == 1)
                        .WithMessage("Transaction must have exactly one margin gain or loss record.");
                });
            
            // Fees must include a platform fee and no network fee, and no record may carry Margin
            // or MarginGain tags.
            When(o => o.Classification == Classifications.MarginInterestFee.Value,
                () => {
                    RuleFor(o => o.AllRecords)
                        .NoDebits()
                        .NoCredits();

                    RuleFor(o => o.Fees)
                        .Must(o => o.All(r => !r.IsNetworkFee()))
                        .WithMessage("Transaction must not have any network fee records.");
                    
                    RuleFor(o => o.Fees)
                        .Must(o => o.Any(r => r.IsPlatformFee()))
                        .WithMessage("Transaction must have at least 1 platform fee.");
                    
                    RuleFor(o => o.AllRecords)
                        .Must(o => o.All(r => !r.HasTag(Tag.Margin) && !r.HasTag(Tag.MarginGain)))
                        .WithMessage("Transaction must not have any margin tags.");
                });
            
            // These counts match the single empty sent and received records that
            // ProcessTransactionRecords seeds for a new manual position.
            When(o => o.Classification == Classifications.ManualPosition.Value,
                () => {
                    RuleFor(o => o.Sent)
                        .Must(o => o.Count == 1)
                        .WithMessage("Sent Assets must have 1 record");

                    RuleFor(o => o.Received)
                        .Must(o => o.Count == 1)
                        .WithMessage("Received Assets must have 1 record");

                    RuleFor(o => o.Fees)
                        .Must(o => o.Count == 0)
                        .WithMessage("Transaction cannot have fees.");
                });
        }
    }
}

/*
 * Exposes the cascaded Transaction's record groups and the section titles derived from it for a
 * transaction details layout. Titles depend on the classification, where ManualPosition renames
 * the debit and credit sections, and on the counts of margin gain and loss records.
 * ShowLabelColumn requires a fitting classification and at least one record with a non-empty
 * address.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using DorvoVan.TransactionModel;
using DorvoVan.UI.State.Features.Individual.Classify.Services.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionDetails.Base;

public abstract class TransactionDetailsBase : ComponentBase
{
    [Inject]
    public required IClassificationProvider ClassificationProvider { get; set; }

    [CascadingParameter(Name = "Transaction")]
    public required Transaction Transaction { get; set; }

    #region Display/Computed State
    protected IImmutableList<TransactionRecord> Debits => Transaction.Debits;
    protected IImmutableList<TransactionRecord> Credits => Transaction.Credits;
    protected IImmutableList<TransactionRecord> Fees => Transaction.Fees;
    protected IImmutableList<TransactionRecord> MarginGains => Transaction.MarginGains;

    /// <summary>
    /// Asks the provider again and copies the result into a new list on every access.
    /// </summary>
    protected IReadOnlyCollection<Classification> TransactionPossibleClassifications =>
        ClassificationProvider.GetClassifications(Transaction, includeGeneric: false, removeTransactionClassification: false).ToList();

    /// <summary>
    /// Returns the last fee, or else the last credit, or else the last debit, and null when all
    /// three are empty. Margin gains are not considered.
    /// </summary>
    public TransactionRecord? LastRecord => Debits.Concat(Credits).Concat(Fees).LastOrDefault();

    /// <summary>
    /// We a have a set of classifications that shows the address on the right hand side.
    /// This function determines if the transaction is shown in that set or not.
    /// </summary>
    public bool ShowLabelColumn => ValidClassification && ValidRecord;

    /// <summary>
    /// Checks the possible classifications from the provider for Deposit or Withdrawal, not only
    /// the current one. Bridge and Transfer count only as the current classification.
    /// </summary>
    private bool ValidClassification => TransactionPossibleClassifications.Any(
                                            x => x == Classifications.Deposit || x == Classifications.Withdrawal) ||
                                        Transaction.Classification == Classifications.Bridge ||
                                        Transaction.Classification == Classifications.Transfer;

    private bool ValidRecord => Transaction.Records.Any(x => !string.IsNullOrEmpty(x.Address));

    /// <summary>
    /// Counts margin gain and margin loss records across all records. For example, 2 gains and 1
    /// loss give "Margin Gain/Loss", 1 gain and no losses give "Margin Gain", and no records of
    /// either kind give null.
    /// </summary>
    protected string? MarginSectionTitle
    {
        get
        {
            int marginGainsCount = Transaction.Records.Count(r => r.IsMarginGain());
            int marginLossesCount = Transaction.Records.Count(r => r.IsMarginLoss());

            return marginGainsCount switch
            {
                > 0 when marginLossesCount == 0 => "Margin Gain",
                0 when marginLossesCount > 0 => "Margin Loss",
                0 when marginLossesCount == 0 => null,
                _ => "Margin Gain/Loss"
            };
        }
    }

    protected string DebitSectionTitle => Transaction.Classification == Classifications.ManualPosition ? "Cost Basis" : "Sent";
    protected string CreditSectionTitle => Transaction.Classification == Classifications.ManualPosition ? "Asset" : "Received";
    #endregion
}

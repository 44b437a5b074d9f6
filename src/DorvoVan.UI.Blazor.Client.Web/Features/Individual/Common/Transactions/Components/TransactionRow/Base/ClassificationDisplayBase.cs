/*
 * Chooses the icon and text colour that a transaction row shows beside its classification, using
 * the cascaded Transaction. ClassificationIcon checks two special classifications first, then
 * counts gains, losses and fees to pick the icon. ClassificationColorClass is derived from that
 * icon, so the icon and its colour always agree. Subclasses only render these values.
 */
using System.Linq;
using DorvoVan.TransactionModel;
using static DorvoVan.TransactionModel.Classifications;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Base;

// Inside the namespace, so it wins over the Transaction components of the enclosing namespaces.
using Transaction = DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction;

public abstract class ClassificationDisplayBase : StatefulComponent
{
    [Inject]
    public required IStateLoader<IndividualState> IndividualState { get; set; }

    [CascadingParameter(Name = "Transaction")]
    public required Transaction Transaction { get; set; }

    /// <summary>
    /// The row shows the transaction's own classification unchanged.
    /// </summary>
    protected Classification DisplayClassification => Transaction.Classification;

    protected IconType ClassificationIcon
    {
        get
        {
            // Unknown is checked first, so a question mark wins even when the transaction has
            // credits or debits.
            if (TransactionIsGenericUnknown)
            {
                return IconType.Question;
            }

            // A ManualPosition always shows as a gain, and its records are never counted.
            if (TransactionIsPosition)
            {
                return IconType.PlusCircled;
            }

            // Gains are credits plus records flagged as margin gains; losses below are counted the
            // same way from debits.
            var numMarginGains = Transaction.Credits.Count +
                                 Transaction.Records.Count(r => r.IsMarginGain());

            var numMarginLosses = Transaction.Debits.Count +
                                  Transaction.Records.Count(r => r.IsMarginLoss());

            var numFees = Transaction.Fees.Count;

            // Examples: 2 gains and 0 losses give PlusCircled; 0 gains and 1 loss give
            // MinusCircled; 0 gains, 0 losses and 1 fee give MinusCircled; 1 gain and 1 loss, or
            // nothing at all, give Circle.
            return numMarginGains switch
            {
                > 0 when numMarginLosses == 0 => IconType.PlusCircled,
                0 when numMarginLosses > 0 => IconType.MinusCircled,
                0 when numMarginLosses == 0 && numFees > 0 => IconType.MinusCircled,
                _ => IconType.Circle
            };
        }
    }

    /// <summary>
    /// Classifications are compared by Value, not by reference.
    /// </summary>
    private bool TransactionIsGenericUnknown =>
        Transaction.Classification.Value == Unknown.Value;

    private bool TransactionIsPosition =>
        Transaction.Classification.Value == ManualPosition.Value;

    [CascadingParameter]
    public RowParams<long> Props { get; set; } = default!;

    /// <summary>
    /// Reading this evaluates ClassificationIcon again, counts included; Circle and Question both
    /// fall to gray.
    /// </summary>
    protected string ClassificationColorClass =>
        ClassificationIcon switch
        {
            IconType.PlusCircled => "text-success-300",
            IconType.MinusCircled => "text-danger-300",
            _ => "text-gray-950"
        };
}

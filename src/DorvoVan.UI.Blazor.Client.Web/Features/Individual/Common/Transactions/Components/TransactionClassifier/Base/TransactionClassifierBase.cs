/*
 * Holds the selection logic shared by transaction classification pickers. It reads the cascaded
 * Transaction and asks IClassificationProvider for the options. Those options are compared with
 * pending choices that ClassifyState keeps per transaction id. Toggling an option dispatches
 * Fluxor select or deselect actions for the transaction id, and the toggle state and
 * DisplayClassification are both read back from that pending map.
 */
using DorvoVan.Numerics;
using DorvoVan.TransactionModel;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.State.Features.Individual.Classify.Actions.DeselectClassification;
using DorvoVan.UI.State.Features.Individual.Classify.Actions.SelectClassification;
using DorvoVan.UI.State.Features.Individual.Classify.Services.Abstractions;
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using System.Collections.Immutable;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionClassifier.Base;

public abstract class TransactionClassifierBase : StatefulComponent
{
    #region Injected
    [Inject]
    public IState<ClassifyState> ClassifyState { get; set; } = null!;

    [Inject]
    public IClassificationProvider ClassificationProvider { get; set; } = null!;

    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;
    #endregion

    #region Parameters
    [CascadingParameter(Name = "Transaction")]
    public Transaction Transaction { get; set; } = null!;

    [Parameter]
    public bool IsClassificationEnabled { get; set; } = false;
    #endregion

    #region Computed
    /// <summary>
    /// Pending choices not yet saved, keyed by transaction id; an entry overrides the transaction's
    /// own classification for display and toggle state.
    /// </summary>
    private IImmutableDictionary<long, Classification> SelectedClassifications => ClassifyState.Value.UnstagedClassificationsByTransactionId;

    /// <summary>
    /// Calls the provider again on every access, so each read within one render queries it afresh.
    /// </summary>
    protected ISet<Classification> ClassificationOptions => ClassificationProvider.GetClassifications(Transaction, true, false);

    protected string HeaderText => IsClassificationEnabled ? "Select your transaction type:" : "Transaction Type";

    protected Classification DisplayClassification => SelectedClassifications.ContainsKey(Transaction.Id) ? SelectedClassifications[Transaction.Id] : Transaction.Classification;
    #endregion

    #region Functions
    /// <summary>
    /// Builds a handler bound to one option, so a rendered button can report its new state without
    /// knowing which classification it stands for.
    /// </summary>
    protected Action<ToggleEvent<string>> OnClassificationToggled(Classification classification) =>
        evt =>
        {
            if (evt.Toggled)
            {
                SelectClassification(classification);
            }
            else
            {
                DeselectClassification(classification);
            }
        };

    /// <summary>
    /// Compares by Value, using the pending choice when one exists and otherwise the transaction's
    /// current classification.
    /// </summary>
    protected bool IsToggled(Classification classification) =>
        SelectedClassifications.ContainsKey(Transaction.Id) ?
            SelectedClassifications[Transaction.Id].Value == classification.Value :
            Transaction.Classification.Value == classification.Value;

    /// <summary>
    /// Choosing the transaction's current classification clears the pending choice instead of
    /// recording one, so the pending map only holds actual changes.
    /// </summary>
    private void SelectClassification(Classification classification)
    {
        var transactionId = Transaction.Id;
        if (classification == Transaction.Classification)
        {
            Dispatcher.Dispatch(new DeselectClassificationAction
            {
                TransactionId = transactionId
            });
        }
        else
        {
            Dispatcher.Dispatch(new SelectClassificationAction
            {
                Classification = classification,
                TransactionId = transactionId
            });
        }
    }

    /// <summary>
    /// Turning off the current classification records a fallback from the records: Deposit when
    /// some pass IsCredit and none pass IsDebit(false), Withdrawal for the reverse, and Unknown
    /// otherwise, which includes a transaction with no records. Turning off any other option only
    /// clears the pending choice.
    /// </summary>
    private void DeselectClassification(Classification classification)
    {
        var transactionId = Transaction.Id;
        if (classification == Transaction.Classification) // Return to parsed classification
        {
            var transactionDebits = Transaction.Records.Count(o => o.IsCredit());
            var transactionCredits = Transaction.Records.Count(o => o.IsDebit(false));
            var comparedClassification =
                transactionCredits == 0 && transactionDebits > 0
                    ? Classifications.Deposit
                : transactionDebits == 0 && transactionCredits > 0
                    ? Classifications.Withdrawal
                : Classifications.Unknown; // Assume Unknown if it has both deposits and withdrawals
            Dispatcher.Dispatch(new SelectClassificationAction
            {
                Classification = comparedClassification, // Return to either Deposit, Withdrawal, or Unknown classification.
                TransactionId = transactionId
            });
        }
        else // Return to original classification
        {
            Dispatcher.Dispatch(new DeselectClassificationAction
            {
                TransactionId = transactionId
            });
        }
    }
    #endregion
}

/*
 * Supplies the shared behaviour behind a transaction row's action menu: it works out which actions
 * the cascaded transaction allows and carries each one out. The enabling rules combine the
 * transaction's own flags, injected Fluxor state, the classify-mode provider and the user's role,
 * and most actions are blocked once the transaction is frozen. Ignore, split, delete and
 * taxability changes dispatch a request, then await the task on that request's Result and report
 * the outcome in a snackbar. Edit and delete open a modal first, and delete dispatches only after
 * the confirmation modal returns true.
 */
using System.Collections.Immutable;
using static DorvoVan.TransactionModel.Classifications;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Enums;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal;
using DorvoVan.UI.Blazor.Client.Web.Common.Modals.ConfirmationModal;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.Individual.Classify.Services.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.UpdateTaxability;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.UpdateTransactionIgnored;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.DeleteTransaction;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.SplitTransaction;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Helpers;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using DorvoVan.TransactionModel;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Base;

using Transaction = UI.State.Features.Individual.Transactions.Models.Transaction;

/// <summary>
/// Subclasses may override EditTransaction and DeleteTransaction. The other actions and all
/// enabling rules are fixed here.
/// </summary>
public abstract class TransactionActionsBase : StatefulComponent
{
    protected const int TransactionClassifierHeight = 300;
    protected bool _transactionClassifierVisible = false;

    [Inject] public required IState<TransactionWarningsState> TransactionWarningsState { get; set; }
    [Inject] public required IState<UserState> UserState { get; set; }
    [Inject] public required IJSRuntimeService JSRuntime { get; set; }
    [Inject] public required IClassifyModeProvider ClassifyModeProvider { get; set; }
    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Inject] public required IModalService ModalService { get; set; }
    [Inject] public required ISnackbarService SnackbarService { get; set; }
    [Inject] public required NavigationManager Navigator { get; set; }
    [Inject] public required IUserIdentityResolver UserIdentityResolver { get; set; }
    [Inject] public required IStateLoader<SettingsState> SettingsState { get; set; }
    [Inject] public required IState<TransactionDetailsState> TransactionDetailsState { get; set; }
    [Inject] public required IState<IndividualState> IndividualState { get; set; }

    [CascadingParameter(Name = "Transaction")]
    public required Transaction Transaction { get; set; }

    [CascadingParameter(Name = "EnableTransactionNotes")]
    public bool EnableTransactionNotes { get; set; }

    [Parameter]
    public bool ActiveNotIgnoredFilter { get; set; } = false;

    [Parameter]
    public bool JumpToNextWarningEnabled { get; set; } = false;
    
    /// <summary>
    /// Builds a new dictionary on every read, so each lookup reflects the current transaction and
    /// state. Split is enabled only for merged transactions, which is the case where Edit is
    /// disabled. Ignore and Include are never enabled together. AddNote and CopyLink skip the
    /// frozen check, so a frozen transaction keeps only those two enabled when their own conditions
    /// hold.
    /// </summary>
    protected IReadOnlyDictionary<TransactionAction, bool> TransactionActionEnabled =>
        new Dictionary<TransactionAction, bool>
        {
            { TransactionAction.ChangeClassification, CanPerformAction(ChangeClassificationEnabled) },
            { TransactionAction.Edit, CanPerformAction(EditTransactionEnabled) },
            { TransactionAction.AddNote, EnableTransactionNotes },
            { TransactionAction.Split, CanPerformAction(Transaction.MergedTransaction) },
            { TransactionAction.Ignore, CanPerformAction(!TransactionIgnored) },
            { TransactionAction.Include, CanPerformAction(TransactionIgnored) },
            { TransactionAction.Delete, CanPerformAction() },
            { TransactionAction.CopyLink, SupportUser },
            { TransactionAction.ChangeTaxability, CanPerformAction(ChangeTaxabilityEnabled) },
            { TransactionAction.JumpToNextWarning, CanPerformAction(JumpToNextWarningEnabled) },
        };

    /// <summary>
    /// Frozen overrides any condition: true with IsFrozen true gives false. The default of true
    /// makes Delete depend only on the frozen state.
    /// </summary>
    private bool CanPerformAction(bool condition = true) => condition && !Transaction.IsFrozen;

    /// <summary>
    /// Returns null when the metadata key is missing or its value does not parse as a boolean. For
    /// example, "True" gives true and "yes" gives null. Callers can therefore tell "no override"
    /// apart from an explicit false.
    /// </summary>
    protected bool? TransactionTaxableOverriden 
        => Transaction.Metadata.TryGetValue("is_forced_taxable", out var value)  && bool.TryParse(value, out var result)
            ? result
            : null;

    // Editing or viewing the details of a classifiable transaction are allowed if it's currently classifiable
    private bool ChangeClassificationEnabled => ClassifyModeProvider.TransactionIsClassifiable(Transaction);

    // Editing or viewing details of transactions is only allowed when they are not merged transactions
    private bool EditTransactionEnabled => !Transaction.MergedTransaction;

    private bool TransactionIgnored => Transaction.Ignored;

    /// <summary>
    /// Copy-link is offered only when the resolved role is exactly "support" or "admin". Any other
    /// result disables it.
    /// </summary>
    private bool SupportUser => UserIdentityResolver.GetUserRole(UserState.Value.Claims) is "support" or "admin";

    /// <summary>
    /// All three conditions must hold: one of the three listed classifications, not ignored, and a
    /// known taxability, either from the details state keyed by this transaction's id or from the
    /// metadata override.
    /// </summary>
    private bool ChangeTaxabilityEnabled => (Transaction.Classification == Classifications.CoinToCoinTrade || Transaction.Classification == Classifications.Bridge || Transaction.Classification == Classifications.CompositeSwap) &&
        !Transaction.Ignored &&
        (TransactionDetailsState.Value.Taxable.ContainsKey(Transaction.Id) || TransactionTaxableOverriden.HasValue);

    private string ReviewPageRelativeUri => $"/individual/review?transactionId={Transaction.Id}";

    /// <summary>
    /// ToAbsoluteUri resolves the relative review path against the app's base URI, so the copied
    /// link carries the host along with the transactionId query.
    /// </summary>
    private string ReviewPageAbsoluteUri => Navigator.ToAbsoluteUri(ReviewPageRelativeUri).AbsoluteUri;

    /// <summary>
    /// Without a timestamp, no report can be named, so the generic sentence is used. Otherwise the
    /// header comes from the country setting and the timestamp. Both texts end with a space.
    /// </summary>
    protected string FrozenTransactionText => Transaction.Timestamp is null
        ? $"This transaction is in a frozen report. "
        : $"Transactions in the {ReportDisplayHelpers.GetTaxHeaderForTransaction(SettingsState.Value.Country.Value, Transaction.Timestamp.Value)} report are frozen. ";

    /// <summary>
    /// If the clipboard call throws, the await rethrows and the success snackbar is never shown.
    /// </summary>
    protected async Task CopyTransactionLinkToClipboard()
    {
        await JSRuntime.CopyToClipboard(ReviewPageAbsoluteUri);
        SnackbarService.Add("Transaction Link Copied", DisplayType.Success);
    }

    protected async Task ToggleTransactionIgnored()
    {
        // Sends the inverse of the current Ignored flag, so one method serves both Ignore and
        // Include. It also forwards the ActiveNotIgnoredFilter parameter.
        var action = new UpdateTransactionIgnoredActionRequest(
            Transaction.Id,
            !Transaction.Ignored,
            ActiveNotIgnoredFilter);

        Dispatcher.Dispatch(action);

        // Dispatch does not return the outcome. Awaiting the request's own Result task holds the
        // snackbar until the request has completed.
        var (isSuccess, message) = await action.Result.Task;

        HandleToggleTransactionIgnoredResponse(isSuccess, message);
    }

    protected async Task SplitTransaction()
    {
        var action = new SplitTransactionActionRequest(Transaction.Id);

        Dispatcher.Dispatch(action);

        var (isSuccess, message) = await action.Result.Task;

        HandleTransactionSplitResponse(isSuccess, message);
    }
    
    protected virtual async Task EditTransaction()
    {
        // Passes the current transaction and a null account id to the add-transaction modal.
        var parameters = new AddTransactionParameters
        {
            AccountId = null,
            Transaction = Transaction
        };
        
        var result = await ModalService.Show<AddTransactionModal, AddTransactionParameters, AddTransactionResult>(
            parameters,
            AddTransactionModal.ModalOptions);

        // A canceled modal, or a result with no message, shows nothing. Otherwise the snackbar
        // style follows IsSuccess.
        if (result.Canceled || string.IsNullOrEmpty(result.Message))
        {
            return;
        }

        SnackbarService.Add(result.Message,
            result.IsSuccess ? DisplayType.Success : DisplayType.Error);
    }
    
    protected virtual async Task DeleteTransaction()
    {
        // Membership in MinNegativeBalanceIds decides whether the extra negative-balance sentence
        // appears in the confirmation message.
        var hasTransactionNegativeBalanceWarning = TransactionWarningsState.Value.MinNegativeBalanceIds.Contains(Transaction.Id);

        var title = "Delete Transaction";
        var negativeBalanceWarningText = "Deleting this transaction will not resolve the Missing Cost Basis warning.";
        var message = $"This action cannot be reversed.{(hasTransactionNegativeBalanceWarning ? negativeBalanceWarningText : "")} If you wish to retain the ability to include a transaction in your tax report, we recommend ignoring it instead.";
        var confirm = "Delete";
        var confirmParameters = new ConfirmationParameters(title, message, confirm, DisplayType.Warning, true, "!text-left");
        var confirmModalOptions = new ModalOptions { Width = "w-full sm:w-112", HideCloseButton = true };

        var confirmDeleteResult = await ModalService.Show<ConfirmationModal, ConfirmationParameters, bool>(
            confirmParameters,
            confirmModalOptions);

        // Nothing is dispatched unless the confirmation modal returns true.
        if (!confirmDeleteResult)
        {
            return;
        }

        var action = new DeleteTransactionActionRequest(Transaction.Id);

        Dispatcher.Dispatch(action);

        var (isSuccess, responseMessage) = await action.Result.Task;

        HandleTransactionDeleteResponse(isSuccess, responseMessage);
    }

    protected async Task ChangeTransactionTaxability(bool taxable)
    {
        // Unlike the other actions, this one gets a single boolean back. Only success shows a
        // snackbar, and a false result ends silently.
        var action = new UpdateTaxableRequest(Transaction, taxable);

        Dispatcher.Dispatch(action);

        if (await action.Result.Task)
        {
            SnackbarService.Add($"Transaction marked as {(taxable ? "taxable" : "non-taxable")}", DisplayType.Success);
        }
    }

    /// <summary>
    /// All three response handlers share one rule: a null or empty message suppresses the snackbar,
    /// whatever isSuccess is.
    /// </summary>
    private void HandleTransactionDeleteResponse(bool isSuccess, string message)
    {
        if (string.IsNullOrEmpty(message))
        {
            return;
        }

        SnackbarService.Add(message, isSuccess ? DisplayType.Success : DisplayType.Error);
    }
    
    private void HandleToggleTransactionIgnoredResponse(bool isSuccess, string message)
    {
        if (string.IsNullOrEmpty(message))
        {
            return;
        }

        SnackbarService.Add(message, isSuccess ? DisplayType.Success : DisplayType.Error);
        // Only the ignore toggle calls StateHasChanged, re-rendering this component after its
        // snackbar. It is skipped when the message is empty, because of the early return.
        StateHasChanged();
    }
    
    private void HandleTransactionSplitResponse(bool isSuccess, string message)
    {
        if (string.IsNullOrEmpty(message))
        {
            return;
        }

        SnackbarService.Add(message, isSuccess ? DisplayType.Success : DisplayType.Error);
    }
}

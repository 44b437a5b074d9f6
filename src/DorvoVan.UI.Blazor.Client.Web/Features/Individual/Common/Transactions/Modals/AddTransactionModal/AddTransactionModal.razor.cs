/*
 * A modal that turns a submitted transaction form into either an edit or a create request,
 * dispatches it through Fluxor, and awaits the result that the action carries. A transaction Id of
 * zero selects the create path, and any other Id selects the edit path. A successful response sets
 * the modal's result. A failed or missing request shows a danger snackbar and leaves the modal
 * open. Cancelling and closing both report a fixed result.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Models;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.CreateTransaction;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.EditTransaction;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Threading.Tasks;
#nullable enable

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal
{
    public partial class AddTransactionModal : ModalParametersBase<AddTransactionParameters, AddTransactionResult>
    {
        [Inject]
        public required IDispatcher Dispatcher { get; set; }

        [Inject]
        public required IStateLoader<IndividualState> IndividualState { get; set; }

        [Inject]
        public required ILogger<AddTransactionModal> Logger { get; set; }

        [Inject]
        public required DorvoVan.UI.Blazor.Components.Services.Snackbar.ISnackbarService SnackbarService { get; set; }

        [Parameter]
        public override required AddTransactionParameters Param { get; set; }

        private bool IsSaving { get; set; } = false;
        /// <summary>
        /// This check decides which request is dispatched and whether error messages say "add" or
        /// "edit".
        /// </summary>
        private bool IsNewTransaction => Param.Transaction.Id == 0;
        private bool HasReadableId => !string.IsNullOrEmpty(Param.Transaction.TransactionId);

        /// <summary>
        /// Each read builds a new options instance.
        /// </summary>
        public static ModalOptions ModalOptions => new()
        {
            Width = "w-full md:w-96",
            Padding = "p-0",
            DisableAutoClose = true,
            RemoveTransform = true
        };

        private void Cancel()
        {
            // Cancel reports the same result as OnClose: the single argument true, with no
            // message.
            SetResult(new AddTransactionResult(true));
        }

        private async Task HandleOnSubmit(AddTransactionForm form)
        {
            try
            {
                // The culture from the loaded individual state is handed to the adapter that
                // converts the form into the transaction model.
                var adapter = new AddTransactionFormAdapter(IndividualState.Value.CultureInfo);
                var newTransactionModel = adapter.GetTransaction(form);

                // This is set only after the form converts, so a conversion exception goes to the
                // catch with the flag still false.
                IsSaving = true;
                IActionResult<ActionResult>? actionResult = null;

                // Edits use the stored transaction Id and ignore the form's AccountId.
                if (!IsNewTransaction)
                {
                    actionResult = new EditTransactionRequestAction()
                    {
                        TransactionId = Param.Transaction.Id,
                        Transaction = newTransactionModel
                    };

                    Dispatcher.Dispatch(actionResult);
                }

                // If the form's AccountId does not parse as a Guid, no create request is
                // dispatched and actionResult stays null.
                if (IsNewTransaction && Guid.TryParse(form.AccountId, out var accountId))
                {
                    actionResult = new CreateTransactionRequestAction()
                    {
                        AccountId = accountId,
                        Transaction = newTransactionModel
                    };

                    Dispatcher.Dispatch(actionResult);
                }

                // For example, a new transaction whose form AccountId is empty fails to parse, so
                // this shows "Unable to add transaction." and returns without awaiting anything.
                if (actionResult is null)
                {
                    IsSaving = false;
                    SnackbarService.Add($"Unable to {(IsNewTransaction ? "add" : "edit")} transaction.", DisplayType.Danger, true);
                    return;
                }

                // This awaits the task exposed by the dispatched action's Result and hands the
                // finished ActionResult on.
                HandleTransactionResponse(await actionResult.Result.Task);
            }
            catch (Exception ex)
            {
                // Only AllRecords and HistoricalPrices are logged. Nulls and reference loops are
                // skipped, and the Error handler marks each serialization error as handled, so
                // logging cannot throw and stop the error log and snackbar below.
                var serializedForm = JsonConvert.SerializeObject(
                    new {
                        form.AllRecords,
                        form.HistoricalPrices
                    },
                    new JsonSerializerSettings()
                    {
                        NullValueHandling = NullValueHandling.Ignore,
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                        Formatting = Formatting.None,
                        Error = (_, evt) => evt.ErrorContext.Handled = true
                    }
                );
                Logger.LogInformation("{SerializedForm}", serializedForm);
                Logger.LogError(ex, "Exception");
                SnackbarService.Add($"Unable to {(IsNewTransaction ? "add" : "edit")} transaction.", DisplayType.Danger, true);
            }
        }

        public override void OnClose()
        {
            SetResult(new AddTransactionResult(true));
        }

        private void HandleTransactionResponse(ActionResult actionResult)
        {
            // Only success sets a result, and a null message becomes empty. Failure clears
            // IsSaving and sets no result, so the modal stays open.
            if (actionResult.IsSuccess)
                SetResult(new AddTransactionResult(actionResult.IsSuccess, actionResult.Message ?? string.Empty));
            else
                IsSaving = false;

            // The re-render is scheduled through InvokeAsync and is not awaited.
            InvokeAsync(StateHasChanged);
        }
    }
}

/*
 * Edit form for changing an email address, used for either the user's account email or the
 * promoter's PayPal email depending on IsPaypalEmail. On submit it turns on validation, dispatches
 * the matching Fluxor action and awaits that action's Result task, then raises OnSuccess only when
 * the task yields true. The save button's state comes from the loading value of whichever store
 * the chosen action updates, so it shows a spinner and "Saving" while that store is loading.
 * OnInitialized must run before the first render, because the button properties read _context.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.User.Core.Actions.UpdateUserEmail;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Promoter.Actions.UpdatePromoter;
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Settings.UpdateEmail;

public partial class UpdateEmailModalForm : StatefulComponent
{
    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;

    [Inject]
    public IStateLoader<UserState> UserState { get; set; } = null!;

    [Inject]
    public IStateLoader<PromoterState> PromoterState { get; set; } = null!;

    private EditContext _context = null!;

    private UpdateEmailModalFormModel _form = null!;

    [Parameter]
    public string? Email { get; set; }

    [Parameter]
    public bool IsPaypalEmail { get; set; }

    [Parameter]
    public required EventCallback OnCancel { get; set; }

    [Parameter]
    public required EventCallback OnSuccess { get; set; }

    /// <summary>
    /// Blocks submission while any validation message exists or the matching store is still
    /// loading.
    /// </summary>
    private bool SubmitButtonDisabled =>
        _context.GetValidationMessages().Any() || RequestInProgress;

    private bool RequestInProgress => IsPaypalEmail
        ? PromoterState.Value.UpdateLoadingValue == LoadingValue.Loading
        : UserState.Value.UserSettingsLoadingValue == LoadingValue.Loading;

    private IconType? SaveButtonIcon => RequestInProgress ? IconType.Spinner : null;

    private string SaveButtonText => RequestInProgress ? "Saving" : "Save";

    private async Task SubmitForm()
    {
        // The validator's rules only apply while this flag is set, so it must be raised before
        // Validate runs; on a failed check it stays set and the rule stays active.
        _form.SubmitInProgress = true;

        if (!_context.Validate())
        {
            return;
        }

        bool success;

        if (IsPaypalEmail)
        {
            var request = new UpdatePromoterActionRequest(_form.Email);

            Dispatcher.Dispatch(request);

            // Awaiting the request's own Result task gives the outcome of this specific dispatch
            // rather than inferring it from state.
            success = await request.Result.Task;
        }
        else
        {
            var request = new UpdateUserEmailActionRequest
            {
                Email = _form.Email
            };

            Dispatcher.Dispatch(request);

            success = await request.Result.Task;
        }


        if (success)
        {
            await OnSuccess.InvokeAsync();
        }

        // On failure OnSuccess is not raised, so the form stays open with the flag cleared.
        _form.SubmitInProgress = false;
    }

    private void Cancel() => OnCancel.InvokeAsync();

    protected override void OnInitialized()
    {
        // The model is built from the Email parameter first, since the EditContext needs it.
        _form = new UpdateEmailModalFormModel(Email);
        _context = new EditContext(_form);
        base.OnInitialized();
    }
}

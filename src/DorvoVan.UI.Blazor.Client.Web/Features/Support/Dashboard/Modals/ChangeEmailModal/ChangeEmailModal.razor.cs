/*
 * Shows the change-email form and turns its outcome into a ChangeEmailModalResult: closing or
 * cancelling reports Canceled true, and confirming reports the entered address with Canceled
 * false.
 */
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.Common;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.ChangeEmailModal;

public partial class ChangeEmailModal : ModalParametersBase<UserManagementParams, ChangeEmailModalResult>
{
    [Parameter] public override UserManagementParams Param { get; set; }

    public override void OnClose()
    {
        SetResult(new ChangeEmailModalResult(true));
    }

    private void Cancel()
    {
        SetResult(new ChangeEmailModalResult(true));
    }

    private void Confirm(ChangeEmailForm.FormModel formModel)
    {
        // A null model still yields a non-canceled result, with a null EmailAddress.
        SetResult(new ChangeEmailModalResult(formModel?.NewEmailAddress));
    }
}

public class ChangeEmailModalResult : CancelableResult
{
    public string EmailAddress { get; set; }

    public ChangeEmailModalResult(bool canceled) : base(canceled)
    {
    }

    /// <summary>
    /// This overload is picked for a string argument, and it always marks the result as not
    /// canceled.
    /// </summary>
    public ChangeEmailModalResult(string emailAddress) : base(false)
    {
        EmailAddress = emailAddress;
    }
}

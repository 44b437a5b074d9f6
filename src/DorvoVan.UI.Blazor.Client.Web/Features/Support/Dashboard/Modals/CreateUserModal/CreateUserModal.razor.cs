/*
 * Shows the create-user form and turns its outcome into a CreateUserResult: closing or cancelling
 * reports Canceled true, while submitting copies the chosen user type name and the email with
 * Canceled false.
 */
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.Common;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.CreateUserModal;

public partial class CreateUserModal : ModalParametersBase<UserManagementParams, CreateUserResult>
{
    [Parameter] public override UserManagementParams Param { get; set; }

    public override void OnClose()
    {
        SetResult(new CreateUserResult(true));
    }

    private void CancelForm()
    {
        SetResult(new CreateUserResult(true));
    }

    private void SubmitForm(CreateUserForm.FormModel formModel)
    {
        SetResult(new CreateUserResult(formModel.SelectedUserType, formModel.Email));
    }
}

public class CreateUserResult : CancelableResult
{
    /// <summary>
    /// Email and UserType stay null here, so they carry data only when Canceled is false.
    /// </summary>
    public CreateUserResult(bool canceled) : base(canceled)
    {
    }

    public CreateUserResult(string userType, string email) : base(false)
    {
        UserType = userType;
        Email = email;
    }

    public string Email    { get;}
    public string UserType { get;}
}

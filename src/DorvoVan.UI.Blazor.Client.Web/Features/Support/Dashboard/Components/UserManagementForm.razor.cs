/*
 * Lets support staff look up a user by email. The form starts from the selected user's email and
 * validates input through an edit context. A valid search dispatches a select-user request to the
 * store, whose error flag drives the error display.
 */
using DorvoVan.UI.Blazor.Components.Common.Badge;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.State.Features.Support.Core.Actions.SelectUser;
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.Common.Enums;
using FluentValidation;
using FluentValidation.Validators;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Components;

public partial class UserManagementForm : ComponentBase
{
    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;

    [Inject]
    public IState<SupportState> SupportState { get; set; } = null!;

    private FormModel _model = null!;
    private EditContext _context = null!;
    /// <summary>
    /// A form with an empty email counts as invalid even when validation passes, so blank searches
    /// are blocked.
    /// </summary>
    private bool FormIsInvalid => !_context.Validate() || string.IsNullOrEmpty(_model.Email);
    /// <summary>
    /// The stored lookup error shows only until the user edits the form, so typing hides the
    /// previous search's error.
    /// </summary>
    private bool ShowError => SupportState.Value.SelectUserFromEmailError && !_context.IsModified();

    protected override void OnInitialized()
    {
        base.OnInitialized();

        // A null email means no user is selected, which leaves the field blank.
        _model = new FormModel(SupportState.Value.SelectedUser?.Email);
        _context = new EditContext(_model);
    }

    private void OnSearch()
    {
        if (FormIsInvalid)
        {
            return;
        }

        Dispatcher.Dispatch(new SelectUserActionRequest
        {
            EmailAddress = _model.Email
        });
    }

    public class FormModel
    {
        public FormModel(string? selectedUserEmail)
        {
            Email = selectedUserEmail;
        }

        public string? Email { get; set; }
    }

    public class FormValidator : AbstractValidator<FormModel>
    {
        public FormValidator()
        {
            RuleFor(o => o.Email).EmailAddress(EmailValidationMode.Net4xRegex);
        }
    }
}

/*
 * Renders a modal for renaming an account, built by hand in BuildRenderTree rather than Razor
 * markup. On initialization it copies the incoming name into a form model wrapped by an
 * EditContext. The input writes edits back into that model, and a FluentValidation rule requires a
 * non-empty name. Each render compares the typed name with the accounts in the injected
 * AccountsState and shows a warning if another account already uses it. Save hands back a Result
 * only when validation passes, while Cancel and closing hand back one flagged as canceled.
 */
using System.Linq.Expressions;
using Blazored.FluentValidation;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ModalComponent = DorvoVan.UI.Blazor.Components.Common.Modal.Modal;
using IconComponent = DorvoVan.UI.Blazor.Components.Common.Icon.Icon;
using InputComponent = DorvoVan.UI.Blazor.Components.Common.Inputs.Input;
using ButtonComponent = DorvoVan.UI.Blazor.Components.Common.Buttons.Button;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.EditAccount;

public class EditAccountModal : ModalParametersBase<EditAccountModal.Parameters, Result>
{
    public record Parameters(Guid Id, string? Name);

    public class Account(string name)
    {
        /// <summary>
        /// Lets Result be built from an existing Account, copying its Name.
        /// </summary>
        protected Account(Account account) : this(account.Name) => Name = account.Name;

        public string Name { get; set; } = name;
    }

    public class AccountValidator : AbstractValidator<Account>
    {
        /// <summary>
        /// NotEmpty fails on null, empty and whitespace-only names.
        /// </summary>
        public AccountValidator() => RuleFor(o => o.Name).NotEmpty();
    }

    private Account _formModel = null!;
    private EditContext _context = null!;

    [Parameter]
    public override Parameters Param { get; set; } = null!;

    [Inject] 
    public IStateLoader<AccountsState> AccountState { get; set; } = null!;

    protected override void OnInitialized()
    {
        // A null name becomes an empty string so the input binds to a non-null value. Validation
        // then blocks Save until a name is typed.
        _formModel = new(Param.Name ?? string.Empty);
        // Must wrap the same instance the input writes into, because Save validates through this
        // context.
        _context = new EditContext(_formModel);
    }

    private void Cancel()
    {
        // The result still carries the edited name, so callers must check Canceled before using
        // it.
        SetResult(Result.ToResult(_formModel, true));
    }

    private void Save()
    {
        // On failure nothing is set, and the validator in the form reports the errors. The
        // name-in-use warning does not block this path.
        if (_context.Validate()) SetResult(Result.ToResult(_formModel, false));
    }

    public override void OnClose()
    {
        SetResult(Result.ToResult(_formModel, true));
    }

    private string BodyClass => "w-full flex flex-col -my-3";
    private string FooterClass => "justify-end pt-3.5";

    /// <summary>
    /// Skips the account whose Id matches Param.Id, so its own current name is not flagged. The ==
    /// comparison is ordinal and case-sensitive, so "Bills" and "bills" do not clash.
    /// </summary>
    private bool IsNameInUse =>
        AccountState.Value.Accounts.Any(x => x.Value.Name == _formModel.Name && x.Value.Id != Param.Id);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ModalComponent>(0);
        builder.AddComponentParameter(1, "FooterClass", FooterClass);
        builder.AddComponentParameter(2, "BodyClass", BodyClass);
        builder.AddAttribute(3, "Header", (RenderFragment)(header => header.AddMarkupContent(4, "<h1>Rename Account</h1>")));
        builder.AddAttribute(5, "Body", (RenderFragment)(body =>
        {
            body.OpenComponent<EditForm>(6);
            body.AddComponentParameter(7, "EditContext", _context);
            // Ignores the EditContext argument and uses the _context field, which is the same
            // instance.
            body.AddAttribute(8, "ChildContent", (RenderFragment<EditContext>)(_ => form =>
            {
                form.OpenComponent<FluentValidationValidator>(9);
                form.CloseComponent();
                form.OpenComponent<InputComponent>(11);
                form.AddComponentParameter(12, "Label", "Account name");
                // Points at _formModel.Name so validation messages attach to that field.
                form.AddComponentParameter(13, "For", (Expression<Func<string>>)(() => _formModel.Name));
                form.AddComponentParameter(14, "Value", _formModel.Name);
                // Passing this as the receiver re-renders this component after each change, so
                // IsNameInUse is rechecked as the user types.
                form.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { _formModel.Name = value; }));
                form.AddComponentParameter(16, "ValueExpression", (Expression<Func<string>>)(() => _formModel.Name));
                form.CloseComponent();
            }));
            body.CloseComponent();

            // Rendered outside the EditForm, so the warning is not tied to form validation.
            if (IsNameInUse)
            {
                body.OpenElement(17, "div");
                body.AddAttribute(18, "class", "flex items-center text-warning-400 text-base");
                body.OpenComponent<IconComponent>(19);
                body.AddComponentParameter(20, "Type", IconType.Warning);
                body.AddComponentParameter(21, "Size", (Size?)Size.Small);
                body.CloseComponent();
                body.AddMarkupContent(23, "<span class=\"ml-2\">Name already in use.</span>");
                body.CloseElement();
            }
        }));
        builder.AddAttribute(24, "Footer", (RenderFragment)(footer =>
        {
            footer.OpenComponent<ButtonComponent>(25);
            footer.AddComponentParameter(26, "DisplayType", (DisplayType?)DisplayType.Secondary);
            footer.AddComponentParameter(27, "Size", (Size?)Size.Medium);
            footer.AddComponentParameter(28, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
            footer.AddAttribute(29, "ChildContent", (RenderFragment)(content => content.AddContent(30, "Cancel")));
            footer.CloseComponent();

            footer.OpenComponent<ButtonComponent>(32);
            footer.AddComponentParameter(33, "DisplayType", (DisplayType?)DisplayType.Primary);
            footer.AddComponentParameter(34, "Size", (Size?)Size.Medium);
            footer.AddComponentParameter(35, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
            footer.AddComponentParameter(36, "Class", "ml-4");
            footer.AddAttribute(37, "ChildContent", (RenderFragment)(content => content.AddContent(38, "Save")));
            footer.CloseComponent();
        }));
        builder.CloseComponent();
    }
}

/// <summary>
/// Goes through the protected copy constructor, so the result captures Name as it was when created.
/// Later edits to the form model do not change it.
/// </summary>
public class Result(EditAccountModal.Account account) : EditAccountModal.Account(account)
{
    public bool Canceled { get; private set; }

    public Result(EditAccountModal.Account account, bool canceled) : this(account) => Canceled = canceled;

    public static Result ToResult(EditAccountModal.Account account, bool canceled) => new(account, canceled);
}

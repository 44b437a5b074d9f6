using System;
using System.Linq;
using System.Linq.Expressions;

using Blazored.FluentValidation;

using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.User.Invitations.Models;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Invitations.Modals.InviteAgent;


using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Agent.Dashboard.Modals.InviteClient;

/// <summary>
/// Modal that collects the sender's name and the client's name and e-mail, and returns
/// them as a Result. Every way of closing it, except a submit that passes validation, returns a
/// Result marked as canceled.
/// </summary>
public class InviteClientModal : ModalParametersBase<Parameters, Result>
{
    private EditContext _editContext;
    private InviteClientModalForm _form;

    [Inject]
    public ISnackbarService SnackbarService { get; set; }

    [Parameter]
    public override Parameters Param { get; set; }

    /// <summary>
    /// Before the first submit, the validator rules are switched off, so there are no validation
    /// messages. Until then, the button is kept disabled only by the empty-field check. For
    /// example, a blank e-mail disables it, but a malformed one does not until Send Invite is
    /// pressed.
    /// </summary>
    private bool SubmitIsDisabled => _editContext.GetValidationMessages().Any() || _form.HasEmptyRequiredField();

    protected override void OnInitialized()
    {
        // Null parameter values become empty strings. This lets HasEmptyRequiredField and the
        // NotEmpty rules treat missing values as blank, and gives the inputs a non-null value to
        // bind.
        _form = new InviteClientModalForm(Param.SenderName ?? "", Param.RecipientName ?? "", Param.RecipientEmail ?? "");

        // The EditContext wraps this one form instance. The inputs' ValueExpression lambdas must
        // point at properties of the same object, or their validation messages will not match up.
        _editContext = new EditContext(_form);

        base.OnInitialized();
    }

    /// <summary>
    /// Closing the modal from outside (for example, the close control) counts as a cancel, the same
    /// as the Cancel button. The values typed so far are still copied into the Result.
    /// </summary>
    public override void OnClose()
    {
        SetResult(Result.ToResult(_form, true));
    }

    private void Cancel()
    {
        SetResult(Result.ToResult(_form, true));
    }

    private void HandleFormSubmit()
    {
        // The validator rules only run while SubmitInProgress is true. This flag has to be set
        // before Validate, or Validate would pass with any input.
        _form.SubmitInProgress = true;

        // Only a passing validation closes the modal with a non-canceled Result. On failure, the
        // modal stays open and the error messages stay in the EditContext.
        if (_editContext.Validate())
        {
            SetResult(Result.ToResult(_form, false));
        }

        // The flag is cleared again, so editing a field afterwards does not run the rules until
        // the next submit.
        _form.SubmitInProgress = false;
    }

    private string? BodyClass => "w-full flex flex-col";

    private string? FooterClass => "justify-end pt-3.5";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Modal>(0);
        builder.AddComponentParameter(1, "FooterClass", FooterClass);
        builder.AddComponentParameter(2, "BodyClass", BodyClass);
        builder.AddAttribute(3, "Header", (RenderFragment)(header =>
        {
            header.AddMarkupContent(4, "<h1>Invite Your Client</h1>\n        ");
            header.AddMarkupContent(5, "<div class=\"text-lg font-normal mt-5 text-gray-800\">Ask your client to share access to their tax reports.</div>");
        }));
        builder.AddAttribute(6, "Body", (RenderFragment)(body =>
        {
            body.OpenComponent<EditForm>(7);
            body.AddComponentParameter(8, "EditContext", _editContext);
            // The sequence numbers continue across the nested fragments (10–34), so each frame in
            // this component keeps a distinct, stable number.
            body.AddAttribute(9, "ChildContent", (RenderFragment<EditContext>)(context => form =>
            {
                // Connects the FluentValidation validator to the surrounding EditContext. Without
                // it, Validate would find no rules.
                form.OpenComponent<FluentValidationValidator>(10);
                form.CloseComponent();
                form.AddMarkupContent(11, "\n            ");

                form.OpenComponent<Input>(12);
                form.AddComponentParameter(13, "Label", "Your Name");
                form.AddComponentParameter(14, "placeholder", "Your name...");
                form.AddComponentParameter(15, "For", (Expression<Func<string>>)(() => _form.SenderName));
                form.AddComponentParameter(16, "Value", _form.SenderName);
                form.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { _form.SenderName = value; }));
                form.AddComponentParameter(18, "ValueExpression", (Expression<Func<string>>)(() => _form.SenderName));
                form.CloseComponent();
                form.AddMarkupContent(19, "\n            ");

                form.OpenComponent<Input>(20);
                form.AddComponentParameter(21, "Label", "Client Name");
                form.AddComponentParameter(22, "placeholder", "Client first name...");
                form.AddComponentParameter(23, "For", (Expression<Func<string>>)(() => _form.RecipientName));
                form.AddComponentParameter(24, "Value", _form.RecipientName);
                form.AddComponentParameter(25, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { _form.RecipientName = value; }));
                form.AddComponentParameter(26, "ValueExpression", (Expression<Func<string>>)(() => _form.RecipientName));
                form.CloseComponent();
                form.AddMarkupContent(27, "\n            ");

                form.OpenComponent<Input>(28);
                form.AddComponentParameter(29, "Label", "Client Email");
                form.AddComponentParameter(30, "placeholder", "Client email...");
                form.AddComponentParameter(31, "For", (Expression<Func<string>>)(() => _form.RecipientEmail));
                form.AddComponentParameter(32, "Value", _form.RecipientEmail);
                form.AddComponentParameter(33, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { _form.RecipientEmail = value; }));
                form.AddComponentParameter(34, "ValueExpression", (Expression<Func<string>>)(() => _form.RecipientEmail));
                form.CloseComponent();
            }));
            body.CloseComponent();
        }));
        builder.AddAttribute(35, "Footer", (RenderFragment)(footer =>
        {
            footer.OpenComponent<Button>(36);
            footer.AddComponentParameter(37, "DisplayType", (DisplayType?)DisplayType.Secondary);
            footer.AddComponentParameter(38, "Size", (Size?)Size.Medium);
            footer.AddComponentParameter(39, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
            footer.AddAttribute(40, "ChildContent", (RenderFragment)(content => content.AddContent(41, "Cancel")));
            footer.CloseComponent();
            footer.AddMarkupContent(42, "\n        ");

            footer.OpenComponent<Button>(43);
            footer.AddComponentParameter(44, "DisplayType", (DisplayType?)DisplayType.Primary);
            footer.AddComponentParameter(45, "Size", (Size?)Size.Medium);
            // This is re-evaluated on every render, so the button becomes enabled once all three
            // fields hold text.
            footer.AddComponentParameter(46, "disabled", SubmitIsDisabled);
            footer.AddComponentParameter(47, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleFormSubmit));
            footer.AddComponentParameter(48, "Class", "ml-4");
            footer.AddAttribute(49, "ChildContent", (RenderFragment)(content => content.AddContent(50, "Send Invite")));
            footer.CloseComponent();
        }));
        builder.CloseComponent();
    }
}

/// <summary>
/// The form of the agent's invitation: the same fields and rules as the individual's invitation of a
/// tax professional (InviteAgentModalFormValidator validates it too).
/// </summary>
public class InviteClientModalForm : InviteAgentModalForm
{
    public InviteClientModalForm(string senderName, string recipientName, string recipientEmail)
        : base(senderName, recipientName, recipientEmail)
    {
    }

    public InviteClientModalForm(InviteClientModalForm invitation) : base(invitation)
    {
    }
}

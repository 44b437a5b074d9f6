/*
 * Collects a new email address: the model is wrapped in an EditContext, checked against an
 * email-format rule, and handed to the parent through OnSubmit.
 */
using System.Linq.Expressions;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Inputs;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.ChangeEmailModal;

public partial class ChangeEmailForm : ComponentBase
{
    private FormModel _model;
    private EditContext _context;

    [Parameter] public EventCallback OnCancel { get; set; }

    [Parameter] public EventCallback<FormModel> OnSubmit { get; set; }

    /// <summary>
    /// The extra empty check keeps a blank field invalid, since the validator's only rule checks
    /// the address format, not whether one was entered.
    /// </summary>
    private bool FormIsInvalid => !_context.Validate() || string.IsNullOrEmpty(_model.NewEmailAddress);

    private void OnSubmitClick()
    {
        OnSubmit.InvokeAsync(_model);
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        _model = new FormModel();
        // Built here, before the first render, because FormIsInvalid dereferences the context.
        _context = new EditContext(_model);
    }
    
    public class FormModel
    {
        public string NewEmailAddress { get; set; }
    }

    public class FormValidator : AbstractValidator<FormModel>
    {
        public FormValidator()
        {
            RuleFor(o => o.NewEmailAddress)
            .EmailAddress();
        }
    }
}

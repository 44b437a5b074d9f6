/*
 * Renders a two-field discount form that binds the Code and Percent strings to a FormModel and
 * checks them with FluentValidation through an EditContext. OnInitialized must create the model
 * and the context before the first render, because BuildRenderTree and FormIsInvalid both read
 * them. Each Input writes typed text straight into the model, and the Save button stays disabled
 * while FormIsInvalid is true. A click on Save hands that same model instance to the parent
 * through OnSubmit, and Cancel is forwarded to OnCancel as it is.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using Blazored.FluentValidation;
using FluentValidation;

using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.DiscountModal;

public class DiscountForm : ComponentBase
{
    #region Fields

    /// <summary>
    /// Created once in OnInitialized and changed in place by the inputs, so the object passed to
    /// OnSubmit is the one the form keeps editing.
    /// </summary>
    private FormModel _model;
    private EditContext _context;

    #endregion

    #region Parameters

    [Parameter]
    public EventCallback OnCancel { get; set; } = default!;

    [Parameter]
    public EventCallback<FormModel> OnSubmit { get; set; } = default!;

    #endregion

    /// <summary>
    /// Read while the Save button's Disabled parameter is built, so _context.Validate() runs all
    /// rules and refreshes messages on every render. The explicit empty checks make the result true
    /// whatever the validators say, e.g. Code "SAVE10" with Percent null still disables Save.
    /// </summary>
    private bool FormIsInvalid => !_context.Validate() || string.IsNullOrEmpty(_model.Code) || string.IsNullOrEmpty(_model.Percent);

    /// <summary>
    /// Passes the current model to the parent. The form keeps no copy and does not reset its fields
    /// afterwards.
    /// </summary>
    private void OnSubmitClick()
    {
        OnSubmit.InvokeAsync(_model);
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        // The model must exist before the EditContext, which tracks field state and messages
        // against this exact instance.
        _model = new FormModel();
        _context = new EditContext(_model);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(0);
        builder.AddComponentParameter(1, "EditContext", _context);
        // The EditContext argument of the child fragment is not used here; the fields below bind
        // through the component's own _context and _model.
        builder.AddAttribute(2, "ChildContent", (RenderFragment<EditContext>)(context => form =>
        {
            // Attaches FluentValidation to the EditContext cascaded by EditForm, which is what
            // lets Validate() in FormIsInvalid run the FormModel rules.
            form.OpenComponent<FluentValidationValidator>(3);
            form.CloseComponent();

            form.OpenComponent<Input>(4);
            // For and ValueExpression point at the same property, so the field the Input shows
            // messages for is the same field the validator reports against.
            form.AddComponentParameter(5, "For", (Expression<Func<string?>>)(() => _model.Code));
            form.AddComponentParameter(6, "Label", "Discount Code");
            form.AddComponentParameter(7, "Placeholder", "Enter the code that will activate the discount.");
            form.AddComponentParameter(8, "Value", _model.Code);
            // The callback is created with this component as receiver, so after the model is
            // updated the form re-renders and FormIsInvalid is evaluated again.
            form.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _model.Code = value));
            form.AddComponentParameter(10, "ValueExpression", (Expression<Func<string?>>)(() => _model.Code));
            form.CloseComponent();

            form.OpenComponent<Input>(11);
            form.AddComponentParameter(12, "For", (Expression<Func<string?>>)(() => _model.Percent));
            form.AddComponentParameter(13, "Label", "Percent Discount");
            form.AddComponentParameter(14, "Placeholder", "Enter the percent to be discounted");
            form.AddComponentParameter(15, "Value", _model.Percent);
            form.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _model.Percent = value));
            form.AddComponentParameter(17, "ValueExpression", (Expression<Func<string?>>)(() => _model.Percent));
            form.CloseComponent();

            form.OpenElement(18, "div");
            form.AddAttribute(19, "class", "flex justify-end pt-2");

            form.OpenComponent<Button>(20);
            form.AddComponentParameter(21, "DisplayType", (DisplayType?)DisplayType.Secondary);
            form.AddComponentParameter(22, "Size", (Size?)Size.Small);
            form.AddComponentParameter(23, "Class", "mr-2");
            form.AddComponentParameter(24, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancel));
            form.AddAttribute(25, "ChildContent", (RenderFragment)(button => button.AddContent(26, "Cancel")));
            form.CloseComponent();

            form.OpenComponent<Button>(27);
            form.AddComponentParameter(28, "DisplayType", (DisplayType?)DisplayType.Primary);
            form.AddComponentParameter(29, "Size", (Size?)Size.Small);
            // Marked as a submit button inside the EditForm; the save itself runs through the
            // OnClick callback below.
            form.AddComponentParameter(30, "ButtonType", ButtonType.Submit);
            form.AddComponentParameter(31, "Disabled", FormIsInvalid);
            form.AddComponentParameter(32, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSubmitClick));
            form.AddAttribute(33, "ChildContent", (RenderFragment)(button => button.AddContent(34, "Save")));
            form.CloseComponent();

            form.CloseElement();
        }));
        builder.CloseComponent();
    }
    
    /// <summary>
    /// Both values are kept as strings so the text inputs bind to them directly; whether Percent
    /// reads as a number is left to the validator rules.
    /// </summary>
    public class FormModel
    {
        public string? Code { get; set; }
        public string? Percent { get; set; }
    }

    #region Validator

    /// <summary>
    /// Code only has to be non-empty; Percent is checked by two separate Must rules, each with its
    /// own message.
    /// </summary>
    public class FormValidator : CLValidatorBase<FormModel>
    {
        public FormValidator()
        {
            RuleFor(o => o.Code).NotEmpty();

            // The two Percent rules run independently on the same value, so non-numeric input and
            // out-of-range input report different text, and a value failing both can show both
            // messages.
            RuleFor(o => o.Percent).Must(BeAValidDecimal).WithMessage("{PropertyName} must be a valid number");
            RuleFor(o => o.Percent).Must(BeAValidPercent).WithMessage("{PropertyName} must be a number between 1 and 100.");
        }
    }
        
    #endregion
}

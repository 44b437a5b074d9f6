/*
 * Renders a single tax-year form that is pre-filled with the year of the local clock, validates it
 * through FluentValidation and hands it to the parent on Confirm. OnInitialized builds the model
 * and its EditContext before the first render, and the Input's ValueChanged callback writes typed
 * text into TaxYear. Confirm is disabled while FormIsInvalid is true; clicking it passes the model
 * to OnSubmit, and Cancel goes to OnCancel.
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
using DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.Common;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.ReportPurchaseModal;

public class ReportPurchaseForm : ComponentBase
{
    #region Fields

    ReportPurchaseForm.FormModel _model;
    EditContext _context;

    #endregion

    #region Parameters

    [Parameter]
    public EventCallback OnCancel { get; set; } = default!;

    [Parameter]
    public EventCallback<FormModel> OnSubmit { get; set; } = default!;

    #endregion

    /// <summary>
    /// Runs all validators on each render; the empty check disables Confirm for a cleared field,
    /// e.g. TaxYear "" gives true even before any rule message appears.
    /// </summary>
    private bool FormIsInvalid => !_context.Validate() || string.IsNullOrEmpty(_model.TaxYear);

    private void OnSubmitClick()
    {
        OnSubmit.InvokeAsync(_model);
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        // Only the year part of the local time is used, e.g. any moment in year N yields N.
        var currentTaxYear = DateTimeOffset.Now.Year;

        // Stored as text to match the string input binding, so Confirm starts enabled if the
        // validator accepts the current year.
        _model = new FormModel { TaxYear = currentTaxYear.ToString() };
        _context = new EditContext(_model);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(0);
        builder.AddComponentParameter(1, "EditContext", _context);
        builder.AddAttribute(2, "ChildContent", (RenderFragment<EditContext>)(context => form =>
        {
            // Connects the FluentValidation rules for FormModel to the cascaded EditContext so
            // that Validate() above applies them.
            form.OpenComponent<FluentValidationValidator>(3);
            form.CloseComponent();

            form.OpenComponent<Input>(4);
            form.AddComponentParameter(5, "For", (Expression<Func<string?>>)(() => _model.TaxYear));
            form.AddComponentParameter(6, "Label", "Tax Year");
            form.AddComponentParameter(7, "Value", _model.TaxYear);
            // Created with this component as receiver, so each change re-renders the form and
            // recomputes the Confirm button's Disabled value.
            form.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _model.TaxYear = value));
            form.AddComponentParameter(9, "ValueExpression", (Expression<Func<string?>>)(() => _model.TaxYear));
            form.CloseComponent();

            form.OpenElement(10, "div");
            form.AddAttribute(11, "class", "flex justify-end items-center");

            form.OpenComponent<Button>(12);
            form.AddComponentParameter(13, "DisplayType", (DisplayType?)DisplayType.Secondary);
            form.AddComponentParameter(14, "Size", (Size?)Size.Small);
            form.AddComponentParameter(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancel));
            form.AddAttribute(16, "ChildContent", (RenderFragment)(button => button.AddContent(17, "Cancel")));
            form.CloseComponent();

            form.OpenComponent<Button>(18);
            form.AddComponentParameter(19, "DisplayType", (DisplayType?)DisplayType.Primary);
            form.AddComponentParameter(20, "Size", (Size?)Size.Small);
            form.AddComponentParameter(21, "Class", "ml-4");
            // Disabled is captured at render time from FormIsInvalid, so it stays current only
            // because every input change triggers a re-render.
            form.AddComponentParameter(22, "Disabled", FormIsInvalid);
            form.AddComponentParameter(23, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSubmitClick));
            form.AddAttribute(24, "ChildContent", (RenderFragment)(button => button.AddContent(25, "Confirm")));
            form.CloseComponent();

            form.CloseElement();
        }));
        builder.CloseComponent();
    }

    public class FormModel
    {
        public string? TaxYear { get; set; }
    }

    #region Validator

    /// <summary>
    /// NotEmpty and BeAValidYear are separate rules on TaxYear, and each reports its own message
    /// when it fails.
    /// </summary>
    public class Validator : CLValidatorBase<FormModel>
    {
        public Validator()
        {
            RuleFor(o => o.TaxYear).NotEmpty();

            RuleFor(o => o.TaxYear).Must(BeAValidYear)
                .WithMessage("{PropertyName} must be a valid year after 2008.");
        }
    }

    #endregion
}

/*
 * Modal for editing a first and last name, returning the edited values together with a canceled
 * flag. OnInitialized copies the incoming names into a form object and wraps that object in an
 * EditContext. The inputs write straight into the form, FluentValidation checks it, and Save sets
 * a non-canceled result only when validation passes. Cancel and any other close return the current
 * form values marked canceled, so callers must check Canceled before using the names.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Blazored.FluentValidation;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Settings.UpdateName;

public class UpdateNameModal : ModalParametersBase<ChangeNameParameters, UpdateNameResult>
{
    private const string BodyClass = "flex flex-row space-x-2";
    private const string FooterClass = "justify-end pt-6 space-x-4";

    [Parameter]
    public override ChangeNameParameters Param { get; set; }
    
    /// <summary>
    /// Set in OnInitialized, which runs before the first render, so the render code and
    /// SubmitIsDisabled use it without a null check.
    /// </summary>
    private EditContext _context;
    private UpdateNameModalForm _form;

    /// <summary>
    /// True while the context holds any validation message; Save starts enabled because no messages
    /// exist until validation has run on a field change or on Save.
    /// </summary>
    private bool SubmitIsDisabled => _context.GetValidationMessages().Any();

    protected override void OnInitialized()
    {
        // The form holds its own copy of the incoming names, so edits never change Param; an empty
        // name arriving in Param fails validation on Save.
        _form = new UpdateNameModalForm(Param.FirstName, Param.LastName);
        _context = new EditContext(_form);
        base.OnInitialized();
    }

    public override void OnClose()
    {
        // Returns the form as it stands, unsaved edits included, but flagged canceled.
        SetResult(UpdateNameResult.ToResult(_form, canceled: true));
    }
    
    private void Cancel()
    {
        SetResult(UpdateNameResult.ToResult(_form, canceled: true));
    }
    
    private void HandleFormSubmit()
    {
        // Validate runs the FluentValidation rules; on failure no result is set, the modal stays
        // open, and the recorded messages disable Save.
        if (_context.Validate())
        {
            SetResult(UpdateNameResult.ToResult(_form, canceled: false));
        }
    }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Modal>(0);
        __builder.AddComponentParameter(1, "FooterClass", FooterClass);
        __builder.AddComponentParameter(2, "BodyClass", BodyClass);
        __builder.AddAttribute(3, "Header", (RenderFragment)(__builder2 =>
        {
            __builder2.AddMarkupContent(4, "<h1>Change Name</h1>");
        }));
        __builder.AddAttribute(5, "Body", (RenderFragment)(__builder2 =>
        {
            // EditForm gets the prepared EditContext rather than a Model, so Validate and
            // SubmitIsDisabled work on the same context the inputs update.
            __builder2.OpenComponent<EditForm>(6);
            __builder2.AddComponentParameter(7, "EditContext", _context);
            __builder2.AddComponentParameter(8, "class", "max-w-3xl w-full");
            __builder2.AddAttribute(9, "ChildContent", (RenderFragment<EditContext>)((context) => (RenderFragment)(__builder3 =>
            {
                // Hooks FluentValidation into the EditContext so the NotEmpty rules from
                // UpdateNameModalFormValidator apply to both fields.
                __builder3.OpenComponent<Blazored.FluentValidation.FluentValidationValidator>(10);
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(11, "\n            ");
                __builder3.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Inputs.Input>(12);
                __builder3.AddComponentParameter(13, "Label", "First Name");
                __builder3.AddComponentParameter(14, "Placeholder", "User First Name");
                __builder3.AddComponentParameter(15, "For", (Expression<Func<string>>)(() => _form.FirstName));
                __builder3.AddComponentParameter(16, "Value", _form.FirstName);
                // Two-way binding: each change assigns the new text to _form.FirstName, and For
                // and ValueExpression point at the same property so validation messages attach to
                // this field.
                __builder3.AddComponentParameter(17, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => _form.FirstName = __value, _form.FirstName)));
                __builder3.AddComponentParameter(18, "ValueExpression", (Expression<Func<string>>)(() => _form.FirstName));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(19, "\n            ");
                __builder3.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Inputs.Input>(20);
                __builder3.AddComponentParameter(21, "Label", "Last Name");
                __builder3.AddComponentParameter(22, "Placeholder", "User Last Name");
                __builder3.AddComponentParameter(23, "For", (Expression<Func<string>>)(() => _form.LastName));
                __builder3.AddComponentParameter(24, "Value", _form.LastName);
                __builder3.AddComponentParameter(25, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => _form.LastName = __value, _form.LastName)));
                __builder3.AddComponentParameter(26, "ValueExpression", (Expression<Func<string>>)(() => _form.LastName));
                __builder3.CloseComponent();
            })));
            __builder2.CloseComponent();
        }));
        // Both buttons sit in the modal footer, outside the EditForm, so Save calls
        // HandleFormSubmit directly instead of submitting the form.
        __builder.AddAttribute(27, "Footer", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<Button>(28);
            __builder2.AddComponentParameter(29, "DisplayType", (DisplayType?)DisplayType.Secondary);
            __builder2.AddComponentParameter(30, "Size", (Size?)Size.Small);
            __builder2.AddComponentParameter(31, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Cancel));
            __builder2.AddAttribute(32, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.AddContent(33, "Cancel");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(34, "\n        ");
            __builder2.OpenComponent<Button>(35);
            __builder2.AddComponentParameter(36, "DisplayType", (DisplayType?)DisplayType.Primary);
            __builder2.AddComponentParameter(37, "Size", (Size?)Size.Small);
            __builder2.AddComponentParameter(38, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, HandleFormSubmit));
            // Re-evaluated on every render from the current validation messages.
            __builder2.AddComponentParameter(39, "Disabled", SubmitIsDisabled);
            __builder2.AddAttribute(40, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.AddContent(41, "Save");
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}

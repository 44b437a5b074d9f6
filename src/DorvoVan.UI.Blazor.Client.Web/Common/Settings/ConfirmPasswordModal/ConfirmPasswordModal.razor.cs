/*
 * A modal that asks the user either to confirm an existing password or to create one, depending on
 * Param.RequireConfirmation. Input fields write into _form, a ConfirmPasswordResult that also
 * backs the EditForm's EditContext and the FluentValidation validator. The modal ends through
 * SetResult: Confirm hands back a new result with Success true and the typed values, while Cancel,
 * and closing via OnClose, hand back a default result whose Success is false.
 */
using System;
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Client.Web.Common.Settings.ConfirmPasswordModal;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Blazored.FluentValidation;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Settings.ConfirmPasswordModal;

public class ConfirmPasswordModal : ModalParametersBase<ConfirmPasswordParameters, ConfirmPasswordResult>
{
    private EditContext _context = null!;
    private ConfirmPasswordResult _form = null!;

    private const string BodyClass = "w-full flex-col text-lg font-normal text-gray-700";
    private const string HeaderWrapperClass = "flex justify-center";
    private const string FooterClass = "w-max ml-auto space-x-4";

    /// <summary>
    /// Must be supplied; the render methods and PasswordsAreInvalid dereference it.
    /// </summary>
    [Parameter]
    public override ConfirmPasswordParameters Param { get; set; } = null!;

    /// <summary>
    /// Examples: with RequireConfirmation false, Password "x" and an empty ConfirmPassword, the
    /// result is valid. With RequireConfirmation true, the same input is invalid. Only emptiness is
    /// checked here; matching is not compared.
    /// </summary>
    private bool PasswordsAreInvalid => string.IsNullOrEmpty(_form.Password) || (string.IsNullOrEmpty(_form.ConfirmPassword) && Param.RequireConfirmation);

    protected override void OnInitialized()
    {
        _form = new ConfirmPasswordResult();
        _context = new EditContext(_form);

        base.OnInitialized();
    }

    /// <summary>
    /// A fresh result has Success false and empty passwords, so callers can tell a cancel from a
    /// confirmation.
    /// </summary>
    private void Cancel()
    {
        SetResult(new ConfirmPasswordResult());
    }

    /// <summary>
    /// Copies the values into a new object rather than returning _form, which stays bound to the
    /// edit context. This path does not call _context.Validate(); only the emptiness check gates
    /// it.
    /// </summary>
    private void Confirm()
    {
        if (PasswordsAreInvalid) return;

        SetResult(new ConfirmPasswordResult { Success = true, Password = _form.Password, ConfirmPassword = _form.ConfirmPassword });
    }

    /// <summary>
    /// Dismissing the modal by other means is reported exactly like pressing Cancel.
    /// </summary>
    public override void OnClose()
    {
        Cancel();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Modal.Modal>(0);
        builder.AddComponentParameter(1, "FooterClass", FooterClass);
        builder.AddComponentParameter(2, "BodyClass", BodyClass);
        builder.AddAttribute(3, "Header", (RenderFragment)RenderHeader);
        builder.AddAttribute(4, "Body", (RenderFragment)RenderBody);
        builder.AddAttribute(5, "Footer", (RenderFragment)RenderFooter);
        builder.CloseComponent();
    }

    private void RenderHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", HeaderWrapperClass);
        builder.OpenElement(2, "h1");
        builder.AddContent(3, Param.RequireConfirmation ? "Create" : "Confirm");
        builder.AddContent(4, " Password");
        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderBody(RenderTreeBuilder builder)
    {
        if (Param.RequireConfirmation)
        {
            builder.AddMarkupContent(0, "<div>Currently you do not have a password, to enable password login, please input a new one:</div>");
        }
        else
        {
            builder.AddMarkupContent(1, "<div>Please confirm your password:</div>");
        }

        builder.OpenComponent<EditForm>(2);
        builder.AddComponentParameter(3, "EditContext", _context);
        builder.AddComponentParameter(4, "class", "max-w-3xl w-full");
        builder.AddAttribute(5, "ChildContent", (RenderFragment<EditContext>)(_ => RenderFormFields));
        builder.CloseComponent();
    }

    private void RenderFormFields(RenderTreeBuilder builder)
    {
        // Attaches FluentValidation to the cascaded EditContext, so validation messages for the
        // bound fields come from it.
        builder.OpenComponent<FluentValidationValidator>(0);
        builder.CloseComponent();

        AddPasswordInput(builder, 10, "Password", _form.Password, value => _form.Password = value, () => _form.Password);

        if (Param.RequireConfirmation)
        {
            AddPasswordInput(builder, 20, "Confirm Password", _form.ConfirmPassword, value => _form.ConfirmPassword = value, () => _form.ConfirmPassword);
        }
    }

    /// <summary>
    /// Emits seven frames from sequence to sequence + 6. Callers pass 10 and 20, so the two inputs'
    /// ranges never overlap. The same expression serves as both For and ValueExpression.
    /// </summary>
    private void AddPasswordInput(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> setValue, Expression<Func<string>> expression)
    {
        builder.OpenComponent<Input>(sequence);
        builder.AddComponentParameter(sequence + 1, "Label", label);
        builder.AddComponentParameter(sequence + 2, "For", expression);
        builder.AddComponentParameter(sequence + 3, "InputType", InputType.Password);
        builder.AddComponentParameter(sequence + 4, "Value", value);
        builder.AddComponentParameter(sequence + 5, "ValueChanged", EventCallback.Factory.Create(this, setValue));
        builder.AddComponentParameter(sequence + 6, "ValueExpression", expression);
        builder.CloseComponent();
    }

    /// <summary>
    /// Confirm is disabled while PasswordsAreInvalid holds; Cancel is always enabled.
    /// </summary>
    private void RenderFooter(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Button>(0);
        builder.AddComponentParameter(1, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(2, "Size", (Size?)Size.XS);
        builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Confirm));
        builder.AddComponentParameter(4, "Disabled", PasswordsAreInvalid);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(content => content.AddContent(6, "Confirm")));
        builder.CloseComponent();

        builder.OpenComponent<Button>(7);
        builder.AddComponentParameter(8, "DisplayType", (DisplayType?)DisplayType.Secondary);
        builder.AddComponentParameter(9, "Size", (Size?)Size.XS);
        builder.AddComponentParameter(10, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        builder.AddAttribute(11, "ChildContent", (RenderFragment)(content => content.AddContent(12, "Cancel")));
        builder.CloseComponent();
    }
}

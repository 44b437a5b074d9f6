/*
 * Shows a confirm-or-cancel dialog through the shared Modal and reports the user's choice as a
 * bool: true from the confirm button, false from the cancel button or from closing the modal.
 * ConfirmationParameters supplies the header, body text, confirm button label and style, whether a
 * cancel button appears, and extra body classes.
 */
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Common.Enums;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Modals.ConfirmationModal;

public class ConfirmationModal : ModalParametersBase<ConfirmationParameters, bool>
{
    private const string HeaderWrapperClass = "flex justify-center";
    private const string FooterClass = "justify-center mx-auto space-x-4";

    [Parameter]
    public override ConfirmationParameters Param { get; set; }

    private void Cancel()
        => SetResult(false);

    private void Confirm()
        => SetResult(true);

    /// <summary>
    /// Dismissing the modal without pressing a button counts the same as Cancel.
    /// </summary>
    public override void OnClose()
        => SetResult(false);

    /// <summary>
    /// Appends the caller's classes after the fixed ones; with BodyClass "italic" the result ends
    /// in "mb-4 italic", and with the default empty string it ends in a trailing space.
    /// </summary>
    private string BodyClass => "w-full flex-col text-center text-lg font-normal text-gray-700 mb-4 " + Param.BodyClass;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Modal>(0);
        builder.AddComponentParameter(1, "FooterClass", FooterClass);
        builder.AddComponentParameter(2, "BodyClass", BodyClass);
        builder.AddAttribute(3, "Header", (RenderFragment)(header =>
        {
            header.OpenElement(4, "div");
            header.AddAttribute(5, "class", HeaderWrapperClass);
            header.OpenElement(6, "h1");
            header.AddContent(7, Param.Header);
            header.CloseElement();
            header.CloseElement();
        }));
        builder.AddAttribute(8, "Body", (RenderFragment)(body => body.AddContent(9, Param.Body)));
        builder.AddAttribute(10, "Footer", (RenderFragment)(footer =>
        {
            footer.OpenComponent<Button>(11);
            // The confirm button style comes from the parameters and is Primary unless the caller
            // overrides it.
            footer.AddComponentParameter(12, "DisplayType", (DisplayType?)Param.ConfirmButtonType);
            footer.AddComponentParameter(13, "Size", (Size?)Size.Medium);
            footer.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Confirm));
            footer.AddAttribute(15, "ChildContent", (RenderFragment)(title => title.AddContent(16, Param.ConfirmButtonTitle)));
            footer.CloseComponent();

            // With ShowCancelButton false only the confirm button is rendered, so a false result
            // can then come only from closing the modal.
            if (Param.ShowCancelButton)
            {
                footer.OpenComponent<Button>(17);
                footer.AddComponentParameter(18, "DisplayType", (DisplayType?)DisplayType.Secondary);
                footer.AddComponentParameter(19, "Size", (Size?)Size.Medium);
                footer.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
                footer.AddAttribute(21, "ChildContent", (RenderFragment)(title => title.AddContent(22, "Cancel")));
                footer.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }
}

/// <summary>
/// Positional record of everything the dialog shows; only the first three values are required.
/// </summary>
public record ConfirmationParameters(
    string Header,
    string Body,
    string ConfirmButtonTitle,
    DisplayType ConfirmButtonType = DisplayType.Primary,
    bool ShowCancelButton = true,
    string BodyClass = "");

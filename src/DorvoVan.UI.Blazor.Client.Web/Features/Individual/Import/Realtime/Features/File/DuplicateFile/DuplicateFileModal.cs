/*
 * Shows the duplicate-file warning with the file name from Context and reports the user's choice
 * as a bool through SetResult. The Continue button alone yields true. Cancel and closing the modal
 * both yield false, which DuplicateFileHandler treats as a cancelled import. The header, body and
 * footer are passed to the shared Modal component as render fragments.
 */
using DorvoVan.Messaging.TransactionsService.Features.Import.File.DuplicateFile;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features.File.DuplicateFile;

/// <summary>
/// Param is required before the first render, because the body reads Param.FileName directly.
/// </summary>
public class DuplicateFileModal : ModalParametersBase<Context, bool>
{
    [Parameter]
    public override Context Param { get; set; } = null!;

    private void Cancel()
    {
        SetResult(false);
    }

    private void Continue()
    {
        SetResult(true);
    }

    /// <summary>
    /// Closing is treated the same as Cancel, so dismissing the modal never counts as consent to
    /// continue.
    /// </summary>
    public override void OnClose()
    {
        SetResult(false);
    }

    private string HeaderClass => "text-center";

    private string BodyClass => "w-full flex flex-col justify-center text-center text-lg text-gray-700 leading-snug mb-4";

    private string FooterClass => "justify-center";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Modal>(0);
        builder.AddComponentParameter(1, "HeaderClass", HeaderClass);
        builder.AddComponentParameter(2, "BodyClass", BodyClass);
        builder.AddComponentParameter(3, "FooterClass", FooterClass);
        builder.AddAttribute(4, "Header", (RenderFragment)(header =>
        {
            header.AddMarkupContent(5, "<h1>Potential Duplicate</h1>");
        }));
        builder.AddAttribute(6, "Body", (RenderFragment)(body =>
        {
            body.OpenElement(7, "p");
            body.AddContent(8, "It appears you have already uploaded a file named ");
            body.OpenElement(9, "strong");
            // The file name is added as text content rather than markup, so Blazor encodes it and
            // any characters in it display literally.
            body.AddContent(10, Param.FileName);
            body.CloseElement();
            body.AddContent(11, ". Do you still wish to continue?");
            body.CloseElement();
        }));
        builder.AddAttribute(12, "Footer", (RenderFragment)(footer =>
        {
            footer.OpenComponent<Button>(13);
            footer.AddComponentParameter(14, "DisplayType", (DisplayType?)DisplayType.Default);
            footer.AddComponentParameter(15, "Size", (Size?)Size.Large);
            footer.AddComponentParameter(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
            footer.AddAttribute(17, "ChildContent", (RenderFragment)(content => content.AddContent(18, "Cancel")));
            footer.CloseComponent();

            // The primary Continue button comes second and gets an ml-4 margin, which keeps it to
            // the right of Cancel.
            footer.OpenComponent<Button>(20);
            footer.AddComponentParameter(21, "DisplayType", (DisplayType?)DisplayType.Primary);
            footer.AddComponentParameter(22, "Size", (Size?)Size.Large);
            footer.AddComponentParameter(23, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Continue));
            footer.AddComponentParameter(24, "Class", "ml-4");
            footer.AddAttribute(25, "ChildContent", (RenderFragment)(content => content.AddContent(26, "Continue")));
            footer.CloseComponent();
        }));
        builder.CloseComponent();
    }
}

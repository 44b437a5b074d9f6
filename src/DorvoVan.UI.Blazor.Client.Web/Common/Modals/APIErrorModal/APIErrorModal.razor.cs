/*
 * Renders an error dialog inside the shared Modal component: a header with a warning icon and
 * Param.Title, a body with Param.Message, and, when a help URL is set, a link that opens that URL
 * in a new tab. The modal's result type is bool, and the only result this class ever sets is true,
 * reported when the modal is closed.
 */
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Modals.APIErrorModal;

public class APIErrorModal : ModalParametersBase<APIErrorModalParams, bool>
{
    private const string BodyClass = "w-full flex-col text-center text-lg font-normal text-gray-700";
    private const string HeaderWrapperClass = "flex justify-center select-none";

    /// <summary>
    /// Defaults to a new instance, so Param is not null before the caller assigns its own
    /// parameters.
    /// </summary>
    [Parameter]
    public override APIErrorModalParams Param { get; set; } = new();

    /// <summary>
    /// Closing is the only way out of this dialog, so the result carries no choice and true is
    /// reported on every close.
    /// </summary>
    public override void OnClose()
        => SetResult(true);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Modal>(0);
        builder.AddComponentParameter(1, "BodyClass", BodyClass);
        // Header and Body are passed as RenderFragment delegates that Modal renders, and they read
        // Param each time they run.
        builder.AddAttribute(2, "Header", (RenderFragment)(header =>
        {
            header.OpenElement(3, "div");
            header.AddAttribute(4, "class", HeaderWrapperClass);
            header.OpenElement(5, "h1");
            header.OpenComponent<Icon>(6);
            header.AddComponentParameter(7, "Type", IconType.ExclamationCircle);
            header.AddComponentParameter(8, "Size", (Size?)Size.ExtraLarge);
            header.AddComponentParameter(9, "Class", "text-danger-200 bg-white mr-1");
            header.CloseComponent();
            header.AddMarkupContent(10, "\n                ");
            // AddContent renders Title as text, so any markup inside it is escaped rather than
            // interpreted.
            header.AddContent(11, Param.Title);
            header.CloseElement();
            header.CloseElement();
        }));
        builder.AddAttribute(12, "Body", (RenderFragment)(body =>
        {
            body.OpenElement(13, "div");
            body.AddAttribute(14, "class", "select-text");
            body.AddContent(15, Param.Message);
            body.CloseElement();

            // A null or empty HelpGuideUrl skips the whole link block, leaving only the message in
            // the body.
            if (!string.IsNullOrEmpty(Param.HelpGuideUrl))
            {
                body.OpenElement(16, "a");
                body.AddAttribute(17, "href", Param.HelpGuideUrl);
                body.AddAttribute(18, "target", "_blank");
                body.AddAttribute(19, "class", "flex mt-3 text-black items-center rounded-md bg-gray-50 text-base font-semibold py-3 px-4 border hover:border-primary-300 focus-visible:outline-none focus:outline-none outline-none");
                body.OpenElement(20, "span");
                body.AddAttribute(21, "class", "flex-grow");
                // The three pieces form one label; with PlatformName "Foo" it reads "Read The Foo
                // Import Guide".
                body.AddContent(22, "Read The ");
                body.AddContent(23, Param.PlatformName);
                body.AddContent(24, " Import Guide");
                body.CloseElement();
                body.AddMarkupContent(25, "\n                ");
                body.OpenComponent<Icon>(26);
                body.AddComponentParameter(27, "Type", IconType.ExternalLink);
                body.AddComponentParameter(28, "Size", (Size?)Size.Medium);
                body.AddComponentParameter(29, "Class", "text-primary-400");
                body.CloseComponent();
                body.CloseElement();
            }
        }));
        builder.CloseComponent();
    }
}

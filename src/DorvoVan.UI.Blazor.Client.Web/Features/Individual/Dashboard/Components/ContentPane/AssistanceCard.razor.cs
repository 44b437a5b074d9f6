/*
 * Renders a dashboard card with an image, a heading and a paragraph whose "Learn More" link opens
 * a full-screen assistance modal through the injected modal service. The render tree is built by
 * hand with fixed sequence numbers, and the link's click callback is bound to this component so
 * the card re-renders after the modal is shown.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.AssistanceModal;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane;

public class AssistanceCard : ComponentBase
{
    [Inject]
    public required IModalService ModalService { get; set; }

    #region Styling
    private const string CardClass = "flex p-6 space-x-6 border border-gray-200 rounded bg-white items-center mt-4 md:mt-0";
    private const string ImageClass = "flex flex-shrink-0 h-21";
    private const string HeaderClass = "text-gray-950 text-3xl font-bold";
    private const string TextWrapperClass = "flex flex-row space-x-2 mt-3.5";
    private const string TextClass = "text-gray-800 text-lg leading-normal";
    #endregion

    private void OpenAssistanceModal()
    {
        // The returned result is not awaited or read, so closing the modal has no effect on this
        // card.
        ModalService.Show<AssistanceModal, bool>(Blazor.Components.Common.Modal.DefaultOptions.FullScreen);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed per source position so the diff can match nodes across
        // renders; keep them unique and increasing when adding elements.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", CardClass);
        builder.OpenElement(2, "img");
        builder.AddAttribute(3, "class", ImageClass);
        builder.AddAttribute(4, "src", "/assets/individual/expert_review/avery_icon.svg");
        // This overload marks alt as present without giving it a value.
        builder.AddAttribute(5, "alt");
        builder.CloseElement();
        builder.AddMarkupContent(6, "\n    ");
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "flex-col");
        builder.OpenElement(9, "h6");
        builder.AddAttribute(10, "class", HeaderClass);
        builder.AddMarkupContent(11, "\n            Looking for 1:1 assistance?\n        ");
        builder.CloseElement();
        builder.AddMarkupContent(12, "\n        ");
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", TextWrapperClass);
        builder.OpenElement(15, "p");
        builder.AddAttribute(16, "class", TextClass);
        builder.AddMarkupContent(17, "\n                Have a DorvoVan expert provide guidance on your account.\n                ");
        builder.OpenComponent<TextLink>(18);
        builder.AddComponentParameter(19, "Class", "text-lg font-semibold md:ml-2");
        // Creating the callback with this as receiver makes Blazor re-render the card after
        // OpenAssistanceModal runs.
        builder.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenAssistanceModal));
        // The nested fragment gets its own builder, and its numbers continue after the parent's.
        builder.AddComponentParameter(21, "ChildContent", (RenderFragment)(childBuilder =>
        {
            childBuilder.AddMarkupContent(22, "\n                    Learn More\n                    ");
            childBuilder.OpenComponent<Icon>(23);
            childBuilder.AddComponentParameter(24, "Type", IconType.ArrowRight);
            childBuilder.AddComponentParameter(25, "Size", (Size?)Size.Medium);
            childBuilder.CloseComponent();
        }));
        // Closes, in order, the TextLink component, then the p, the text wrapper, the flex-col div
        // and the card div; each Open above must be balanced here.
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}

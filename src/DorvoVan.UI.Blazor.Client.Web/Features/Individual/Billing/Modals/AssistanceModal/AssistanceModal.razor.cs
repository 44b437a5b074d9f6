/*
 * A modal with a bool result that reports false when it is closed. It wraps AssistanceLayout in
 * the shared Modal component, with a gray background and a centered, width-limited body.
 */
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.AssistanceModal;

public class AssistanceModal : ModalBase<bool>
{
    /// <summary>
    /// Reports false, the same value AssistanceLayout passes to the modal service when it swaps one
    /// modal for another.
    /// </summary>
    public override void OnClose()
    {
        SetResult(false);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Modal>(0);
        builder.AddComponentParameter(1, "HeaderClass", "pb-0");
        builder.AddComponentParameter(2, "BodyClass", "flex flex-col items-center justify-center w-full p-4 md:p-16 max-w-7xl mx-auto");
        builder.AddComponentParameter(3, "Class", "bg-gray-100");
        builder.AddAttribute(4, "Body", (RenderFragment)(body =>
        {
            // An empty, hidden link is emitted ahead of the layout and shows nothing on screen.
            body.AddMarkupContent(5, "<a class=\"hidden\" href=\"/\"></a>\n        ");
            body.OpenComponent<AssistanceLayout>(6);
            body.CloseComponent();
        }));
        builder.CloseComponent();
    }
}

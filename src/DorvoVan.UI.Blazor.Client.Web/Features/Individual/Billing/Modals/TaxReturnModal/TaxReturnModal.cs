/*
 * Hosts TaxReturnLayout inside the shared modal component and reports a bool result through
 * ModalBase.
 */
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ModalComponent = DorvoVan.UI.Blazor.Components.Common.Modal.Modal;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.TaxReturnModal;

public class TaxReturnModal : ModalBase<bool>
{
    /// <summary>
    /// Closing the modal completes it with false as its result.
    /// </summary>
    public override void OnClose()
    {
        SetResult(false);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ModalComponent>(0);
        builder.AddComponentParameter(1, "HeaderClass", "pb-0");
        builder.AddComponentParameter(2, "BodyClass", "flex flex-col items-center justify-center w-full p-4 md:p-16 max-w-7xl mx-auto");
        builder.AddComponentParameter(3, "Class", "bg-gray-100");
        // The cast is needed because AddComponentParameter takes object, and a lambda has no type
        // of its own.
        builder.AddComponentParameter(4, "Body", (RenderFragment)(body =>
        {
            body.AddMarkupContent(0, "<a class=\"hidden\" href=\"/\"></a>");
            body.OpenComponent<TaxReturnLayout>(1);
            body.CloseComponent();
        }));
        builder.CloseComponent();
    }
}

/*
 * Shows ExpertReviewLayout inside the shared Modal component and reports a bool result through
 * ModalBase. Dismissal through OnClose and payment success through CloseModal both set the result
 * to false.
 */
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.PurchaseExpertReviewModal;

public class ExpertReviewModal : ModalBase<bool>
{
    public override void OnClose()
    {
        SetResult(false);
    }

    /// <summary>
    /// Passed to ExpertReviewLayout as its payment-success callback, so a completed purchase in the
    /// nested form ends here.
    /// </summary>
    private void CloseModal()
    {
        SetResult(false);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Modal.Modal>(0);
        builder.AddComponentParameter(1, "HeaderClass", "pb-0");
        builder.AddComponentParameter(2, "BodyClass", "flex flex-col items-center justify-center w-full p-4 md:p-16 max-w-7xl mx-auto");
        builder.AddComponentParameter(3, "Class", "bg-gray-100");
        builder.AddComponentParameter(4, "Body", (RenderFragment)(body =>
        {
            body.AddMarkupContent(5, "<a class=\"hidden\" href=\"/\"></a>");
            body.OpenComponent<ExpertReviewLayout>(6);
            body.AddComponentParameter(7, "OnCompletePaymentSuccess", EventCallback.Factory.Create(this, CloseModal));
            body.CloseComponent();
        }));
        builder.CloseComponent();
    }
}

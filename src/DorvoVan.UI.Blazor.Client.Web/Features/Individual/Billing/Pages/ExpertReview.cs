/*
 * Renders the expert review page: a route title and two styled wrappers around ExpertReviewLayout.
 * When that layout reports a successful payment, the page dispatches a Fluxor action to navigate
 * to the homepage. The page keeps no state of its own; the layout component does the payment work.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.PurchaseExpertReviewModal;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Actions.NavigateToHomepage;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Pages;

[Route("/individual/expert-review")]
[Layout(typeof(IndividualLayout))]
public class ExpertReview : StatefulComponent
{
    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Inject] public required IRouting Routing { get; set; }

    /// <summary>
    /// The outer wrapper fills the screen width and hides horizontal overflow. The inner one
    /// centers the content within a capped width and pushes it down from the top.
    /// </summary>
    private const string WrapperClass = "bg-gray-100 w-screen overflow-x-hidden flex flex-grow relative";
    private const string ExpertReviewWrapperClass = "flex flex-col items-center justify-center w-full p-4 md:p-16 max-w-7xl mx-auto mt-32";

    /// <summary>
    /// Navigation goes through a dispatched store action, so whichever handler reacts to
    /// NavigateToHomepageAction decides what happens next.
    /// </summary>
    private void HandleCompletePaymentSuccess()
    {
        Dispatcher.Dispatch(new NavigateToHomepageAction());
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent",
            (RenderFragment)(title => title.AddContent(2, Routing.TitleForRoute("/individual/expert-review"))));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n\n");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", WrapperClass);
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", ExpertReviewWrapperClass);
        builder.OpenComponent<ExpertReviewLayout>(8);
        // Creating the callback with this page as receiver means Blazor re-renders the page after
        // the handler runs.
        builder.AddComponentParameter(9, "OnCompletePaymentSuccess",
            EventCallback.Factory.Create(this, HandleCompletePaymentSuccess));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }
}

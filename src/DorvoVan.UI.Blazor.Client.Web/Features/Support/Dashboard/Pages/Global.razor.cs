/*
 * Renders a support page with a Discount Codes panel and lets support staff create a discount code
 * through a modal. The render tree puts a page title, then a settings pane holding a portlet whose
 * header has a Create Discount button and whose body shows either a loader or the discount code
 * table, depending on the billing state. The button opens the modal; if it is not canceled, its
 * code and percent are dispatched as an add-discount request, and when that request's result task
 * completes with true a success snackbar appears.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Support;
using DorvoVan.UI.Blazor.Client.Web.Common.Settings;
using DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.DiscountModal;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Common.Portlet;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.Global.Billing.Actions.AddDiscountCode;
using DorvoVan.UI.State.Features.Global.Billing.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Pages;

[Route("/support/dashboard/global")]
[Layout(typeof(SupportLayout))]
public class Global : StatefulComponent
{
    /// <summary>
    /// Billing state loader; its Value supplies the loading flag and the discount code collection
    /// read during rendering.
    /// </summary>
    [Inject]
    public IStateLoader<GlobalBillingState> BillingState { get; set; } = null!;

    [Inject]
    public IModalService ModalService { get; set; } = null!;

    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;

    [Inject]
    public IRouting Routing { get; set; } = null!;

    [Inject]
    public ISnackbarService SnackbarService { get; set; } = null!;

    /// <summary>
    /// Click handler for the Create Discount button: show the modal, turn its result into an add
    /// request, then wait for the outcome.
    /// </summary>
    private async Task OpenDiscountModal()
    {
        var parameters = new Params
        {
            Title = "Create New Discount"
        };

        // Awaits until the modal closes; Params and Result are the modal's own input and output
        // types.
        var result = await ModalService.Show<DiscountModal, Params, Result>(parameters, DorvoVan.UI.Blazor.Components.Common.Modal.DefaultOptions.Standard);

        // Canceling the modal ends the flow before anything is dispatched.
        if (result.Canceled)
            return;

        // Code and Percent are taken as set whenever the modal was not canceled; Percent!.Value
        // throws InvalidOperationException if Percent is null.
        var request = new AddDiscountCodeActionRequest
        {
            Code = result.Code!,
            Percent = result.Percent!.Value
        };

        // The request object is dispatched and also kept, because its Result task is how this page
        // learns whether the add succeeded.
        Dispatcher.Dispatch(request);

        // A false result shows nothing here; only true reaches the snackbar.
        var success = await request.Result.Task;

        if (success)
            OnDiscountCodeCreated();
    }

    private void OnDiscountCodeCreated()
    {
        SnackbarService.Add("Discount code was saved successfully", DisplayType.Success);
    }

    /// <summary>
    /// Every sequence number below is fixed to its source position so Blazor's diffing can match
    /// frames between renders; keep each one unique and unchanged when editing.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        // The title is looked up by the same route string as the Route attribute, so both must
        // change together.
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, Routing.TitleForRoute("/support/dashboard/global"))));
        builder.CloseComponent();

        builder.OpenComponent<SettingsPane>(3);
        builder.AddComponentParameter(4, "Header", "Global Tools");
        builder.AddAttribute(5, "Body", (RenderFragment)(pane =>
        {
            pane.OpenComponent<Portlet>(6);
            pane.AddAttribute(7, "HeaderContent", (RenderFragment)(header =>
            {
                header.OpenElement(8, "div");
                header.AddAttribute(9, "class", "px-6 py-2 flex justify-between items-center");
                header.AddMarkupContent(10, "<h1 class=\"text-base font-semibold text-gray-900 uppercase\">Discount Codes</h1>");

                header.OpenComponent<Button>(11);
                header.AddComponentParameter(12, "DisplayType", DisplayType.Success);
                header.AddComponentParameter(13, "Size", Size.Medium);
                // Creating the callback with this as receiver makes Blazor re-render this
                // component after OpenDiscountModal's task finishes.
                header.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenDiscountModal));
                header.AddAttribute(15, "ChildContent", (RenderFragment)(content => content.AddContent(16, "Create Discount")));
                header.CloseComponent();

                header.CloseElement();
            }));
            pane.AddAttribute(17, "Body", (RenderFragment)(body =>
            {
                body.OpenElement(18, "div");
                body.AddAttribute(19, "class", "px-4 pb-4 pt-2");

                // Only LoadingValue.Loading shows the loader; any other value renders the table.
                if (BillingState.Value.LoadingValue == LoadingValue.Loading)
                {
                    body.OpenElement(20, "div");
                    body.AddAttribute(21, "class", "flex justify-center");
                    body.OpenComponent<VerticalLoader>(22);
                    body.CloseComponent();
                    body.CloseElement();
                }
                else
                {
                    body.OpenComponent<DiscountCodeTable>(23);
                    // The table gets the Values of the state's DiscountCodes collection, not the
                    // collection itself.
                    body.AddComponentParameter(24, "DiscountCodes", BillingState.Value.DiscountCodes.Values);
                    // A separate flag from LoadingValue, passed to the table unchanged.
                    body.AddComponentParameter(25, "DiscountCodesLoading", BillingState.Value.DiscountCodesLoading);
                    body.CloseComponent();
                }

                body.CloseElement();
            }));
            pane.CloseComponent();
        }));
        builder.CloseComponent();
    }
}

/*
 * Renders the missing-cost-basis troubleshooting page: a page title, then a content area whose
 * body depends on the loaded transaction-warnings state, followed by a transaction filters drawer
 * and an assistance popup. The page holds the drawer's open flag itself and hands it both to the
 * troubleshooting content and to the drawer, each with a callback that writes the new value back,
 * so either side can open or close it. A component reference captured from the drawer lets the
 * content's clear-filters event reach the drawer's HandleClearAll.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Transactions;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.Transactions;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components;
using DorvoVan.UI.State.Infrastructure.Loading;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Pages;

[Route("/individual/missing-basis-troubleshooting")]
[Layout(typeof(IndividualLayout))]
public class MissingCostBasisTroubleshooting : StatefulComponent
{
    /// <summary>
    /// Single source of truth for whether the filters drawer is open; rewritten by the
    /// FiltersDrawerOpenChanged and OpenChanged callbacks and passed down again on the next render.
    /// </summary>
    private bool _filtersDrawerOpen;
    /// <summary>
    /// Set by the reference capture once the drawer has rendered; null before that.
    /// </summary>
    private TransactionFiltersDrawer? _transactionFiltersDrawer;

    [Inject]
    public required IRouting Routing { get; set; }

    [Inject]
    public required IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; }

    [Inject]
    public required IStateLoader<TransactionsFilterDataState> TransactionsFilterDataState { get; set; }

    /// <summary>
    /// Bound from the query string, e.g. ?InitialAssetId=..., and passed through unchanged to
    /// TroubleshootingContent.
    /// </summary>
    [Parameter]
    [SupplyParameterFromQuery]
    public string? InitialAssetId { get; set; }

    private void HandleClearFiltersClicked()
    {
        // The null-conditional call makes a click that arrives before the drawer reference is
        // captured do nothing rather than throw.
        _transactionFiltersDrawer?.HandleClearAll();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
            title.AddContent(2, Routing.TitleForRoute("/individual/missing-basis-troubleshooting"))));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n\n\n");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "w-screen overflow-x-hidden flex flex-grow relative bg-gray-100");

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "w-full flex h-full flex-col overflow-y-auto overflow-x-hidden");
        builder.AddAttribute(8, "id", "contentWrapper");

        // Any loading value other than Loaded shows the LoadingState component instead of content.
        if (TransactionWarningsState.Value.LoadingValue == LoadingValue.Loaded)
        {
            // An InitialAssetId from the query still opens the troubleshooting content even when
            // no asset is flagged with missing basis; the empty state appears only when the list
            // is empty and no query value is given.
            if (TransactionWarningsState.Value.AssetIdsWithMissingBasis.Any() || InitialAssetId != null)
            {
                builder.OpenComponent<TroubleshootingContent>(9);
                builder.AddComponentParameter(10, "InitialAssetId", InitialAssetId);
                builder.AddComponentParameter(11, "OnClearFiltersClicked", EventCallback.Factory.Create(this, HandleClearFiltersClicked));
                builder.AddComponentParameter(12, "FiltersDrawerOpen", _filtersDrawerOpen);
                // A value paired with a matching ...Changed callback forms a two-way binding: the
                // content asks for a change, the page stores it in _filtersDrawerOpen, and the
                // next render sends the same value to the drawer.
                builder.AddComponentParameter(13, "FiltersDrawerOpenChanged",
                    EventCallback.Factory.Create<bool>(this, value => _filtersDrawerOpen = value));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "flex flex-grow items-center justify-center h-80");
                builder.OpenComponent<EmptyState>(16);
                builder.AddComponentParameter(17, "Title", "No Assets With Missing Basis");
                builder.AddComponentParameter(18, "Message", "We have the necessary cost basis information for every transaction you have imported so far.");
                builder.CloseComponent();
                builder.CloseElement();
            }
        }
        else
        {
            builder.OpenComponent<LoadingState>(19);
            builder.CloseComponent();
        }

        // Closes the scrolling contentWrapper div, so the drawer and popup below sit outside the
        // scrolled area but inside the outer div closed at the end.
        builder.CloseElement();
        builder.AddMarkupContent(20, "\n\n    \n    ");

        // Transaction filters drawer
        builder.OpenComponent<TransactionFiltersDrawer>(21);
        builder.AddComponentParameter(22, "Width", "w-full sm:w-10/12 md:w-6/12 lg:w-4/12 xl:w-3/12");
        builder.AddComponentParameter(23, "Open", _filtersDrawerOpen);
        builder.AddComponentParameter(24, "OpenChanged",
            EventCallback.Factory.Create<bool>(this, value => _filtersDrawerOpen = value));
        // Keeps the drawer instance so HandleClearFiltersClicked can call into it directly.
        builder.AddComponentReferenceCapture(25, reference => _transactionFiltersDrawer = (TransactionFiltersDrawer)reference);
        builder.CloseComponent();
        builder.AddMarkupContent(26, "\n\n    ");

        builder.OpenComponent<AssistancePopup>(27);
        builder.CloseComponent();

        builder.CloseElement();
    }
}

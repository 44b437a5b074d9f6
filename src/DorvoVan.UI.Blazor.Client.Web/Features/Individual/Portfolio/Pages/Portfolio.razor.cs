/*
 * Renders the body of the individual portfolio page from the injected PortfolioState loader. It
 * builds a header with a report link and a refresh button, a chart area, tax activity and asset
 * breakdown tables, and a recalculation notice. The whole page sits inside an
 * IntersectionObserverRoot with a 240px top and bottom root margin. The chart loading flag, the
 * refresh button's disabled state and the notice are all read from PortfolioState.Value each time
 * the tree is built. Clicking refresh dispatches RefreshPortfolioDataRequest through Fluxor.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdownTable;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.Chart;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.TaxActivityTable;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.ContentLoading;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.IntersectionObserver;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.RefreshPortfolioData;
using DorvoVan.UI.State.Features.Individual.Portfolio.Enums;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Pages;

public class Portfolio : StatefulComponent
{
    [Inject]
    public required IStateLoader<PortfolioState> PortfolioState { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    /// <summary>
    /// True only when both the cost basis series and the market value series are Loaded. For
    /// example, if cost basis is Loaded but market value is still Loading, the result is false and
    /// the ContentLoader keeps its spinner.
    /// </summary>
    private bool ChartLoadingValue
        => PortfolioState.Value.ChartValues.CostBasisLoadingValue == LoadingValue.Loaded
        && PortfolioState.Value.ChartValues.MarketValueLoadingValue == LoadingValue.Loaded;

    /// <summary>
    /// Any one of three conditions disables the button: the state asks for the icon to spin, a
    /// refresh is Loading, or a portfolio projection is InProgress. This keeps a second refresh
    /// from being dispatched while one is already under way.
    /// </summary>
    private bool RefreshButtonDisabled
        => PortfolioState.Value.SpinRefreshButtonIcon
        || PortfolioState.Value.RefreshPortfolioLoadingValue == LoadingValue.Loading
        || PortfolioState.Value.PortfolioProjectionStatus == PortfolioProjectionStatus.InProgress;

    /// <summary>
    /// Sends the refresh request to the store. The button's enabled state then follows from the
    /// loading and projection values that the store updates.
    /// </summary>
    private void RefreshData()
    {
        Dispatcher.Dispatch(new RefreshPortfolioDataRequest());
    }

    /// <summary>
    /// The page content is passed as the observer root's ChildContent. The content is therefore
    /// built inside that root's render fragment and not directly in this builder.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<IntersectionObserverRoot>(0);
        builder.AddComponentParameter(1, "Class", "py-6 px-4 md:px-6 lg:py-8 lg:px-8 bg-gray-100 w-screen overflow-y-auto overflow-x-hidden h-full");
        builder.AddComponentParameter(2, "RootMargin", "240px 0px 240px 0px");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)BuildPageContent);
        builder.CloseComponent();
    }

    private void BuildPageContent(RenderTreeBuilder builder)
    {
        BuildHeader(builder);

        // The chart card and the wide-screen tax activity table share one flex row. The row is a
        // column below the lg breakpoint.
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "flex flex-col lg:flex-row gap-6 mt-5.5");
        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "h-100 w-full lg:w-4/6 xl:w-3/4 2xl:w-4/5 bg-white border-gray-200 rounded border");
        builder.OpenComponent<ContentLoader>(14);
        // The boolean is evaluated now, so the loader sees the loading state as of this render.
        builder.AddComponentParameter(15, "LoadedExpression", ChartLoadingValue);
        builder.AddComponentParameter(16, "LoaderType", LoaderType.Spinner);
        builder.AddComponentParameter(17, "LoaderClass", "flex items-center justify-center h-full");
        builder.AddAttribute(18, "LoadedContent", (RenderFragment)(loaded =>
        {
            loaded.OpenComponent<ChartErrorBoundary>(0);
            loaded.AddAttribute(1, "ChildContent", (RenderFragment)(chart =>
            {
                chart.OpenComponent<Chart>(0);
                chart.CloseComponent();
            }));
            loaded.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        // TaxActivityTable is rendered twice with opposite breakpoint classes. This instance shows
        // beside the chart at lg and wider ("hidden lg:block"). The one at sequence 22 shows full
        // width below the breakdown only under lg ("lg:hidden"). Only one of them is visible at
        // any width.
        builder.OpenComponent<TaxActivityTable>(19);
        builder.AddComponentParameter(20, "Class", "w-80 hidden lg:block");
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<AssetBreakdownTable>(21);
        builder.CloseComponent();

        builder.OpenComponent<TaxActivityTable>(22);
        builder.AddComponentParameter(23, "Class", "w-full mt-6 lg:hidden");
        builder.CloseComponent();

        // The recalculation notice is added last and only while the projection status is
        // InProgress. It disappears on the next render after the status changes.
        if (PortfolioState.Value.PortfolioProjectionStatus == PortfolioProjectionStatus.InProgress)
        {
            BuildRecalculationNotice(builder);
        }
    }

    private void BuildHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex items-center justify-between gap-x-2");
        builder.AddMarkupContent(2, "<div class=\"text-3xl font-bold text-gray-950\">Portfolio</div>");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "flex items-center gap-x-2");

        builder.OpenComponent<Button>(5);
        builder.AddComponentParameter(6, "PrefixIcon", (IconType?)IconType.Document);
        builder.AddComponentParameter(7, "DisplayType", (DisplayType?)DisplayType.Secondary);
        builder.AddComponentParameter(8, "Size", (Size?)Size.Medium);
        // This button links to the asset balance report with Target.Blank. It opens the report as
        // a link instead of dispatching anything.
        builder.AddComponentParameter(9, "Link", "/individual/asset-balance-report");
        builder.AddComponentParameter(10, "Target", Target.Blank);
        builder.AddAttribute(11, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Asset Balance Report")));
        builder.CloseComponent();

        builder.OpenComponent<Button>(12);
        builder.AddComponentParameter(13, "PrefixIcon", (IconType?)IconType.Refresh);
        // The same flag drives both AnimateIcon and Disabled, so the refresh icon animates exactly
        // while the button cannot be clicked.
        builder.AddComponentParameter(14, "AnimateIcon", RefreshButtonDisabled);
        builder.AddComponentParameter(15, "DisplayType", (DisplayType?)DisplayType.Secondary);
        builder.AddComponentParameter(16, "Size", (Size?)Size.Medium);
        builder.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
        builder.AddComponentParameter(18, "Disabled", RefreshButtonDisabled);
        builder.AddAttribute(19, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Refresh Data")));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Static because the notice uses no component state. It is absolutely positioned at the bottom
    /// left with z-20, so it overlays the page content.
    /// </summary>
    private static void BuildRecalculationNotice(RenderTreeBuilder builder)
    {
        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", "absolute bottom-0 left-5 border border-neutral-300 bg-neutral-50 rounded-t py-2.5 px-3.5 z-20");
        builder.OpenElement(32, "div");
        builder.AddAttribute(33, "class", "flex items-center");
        builder.OpenComponent<Icon>(34);
        builder.AddComponentParameter(35, "Type", IconType.Spinner);
        builder.AddComponentParameter(36, "Size", (Size?)Size.Large);
        builder.AddComponentParameter(37, "Fill", Fill.Solid);
        builder.AddComponentParameter(38, "Class", "mr-2 text-gray-700");
        builder.AddComponentParameter(39, "Spin", true);
        builder.CloseComponent();
        builder.AddMarkupContent(40, "<div class=\"text-md font-medium text-gray-950\">Your portfolio is being recalculated...</div>");
        builder.CloseElement();
        builder.CloseElement();
    }
}

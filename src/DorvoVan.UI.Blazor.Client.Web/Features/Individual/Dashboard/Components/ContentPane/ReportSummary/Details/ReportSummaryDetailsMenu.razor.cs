/*
 * Renders an actions control for one transaction or asset, offering links to a transactions page
 * filtered by transaction id and to a troubleshooting page for an asset. Below the sm breakpoint
 * it shows plain text links. From sm up it shows a dots icon that opens a dropdown menu. Clicking
 * the icon first asks the fixed-placement service whether a menu of the computed height fits below
 * the wrapper, opens it above if not, and then toggles it. Going to the transactions page also
 * dispatches a reset of cached transaction filters.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Fixed;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Review.Core.Actions.ResetCachedTransactionFilters;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary.Details;

public class ReportSummaryDetailsMenu : ComponentBase
{
    [Inject]
    public required NavigationManager Navigator { get; set; }
    [Inject]
    public required IDispatcher Dispatcher { get; set; }
    [Inject]
    public required IFixedService FixedService { get; set; }
    [Parameter]
    public long TransactionId { get; set; }
    [Parameter]
    public string? AssetId { get; set; }
    /// <summary>
    /// Cascaded placement root passed as the last argument to FitsPlacement. It may be null when no
    /// ancestor supplies it.
    /// </summary>
    [CascadingParameter(Name = "PlacementReferenceRoot")]
    public ElementReference? Wrapper { get; set; }

    /// <summary>
    /// Per-item height fed into MenuHeight, so it must match the rendered MenuItem height for the
    /// fit check to be accurate.
    /// </summary>
    private const int MenuItemHeight = 40;
    
    private DorvoVan.UI.Blazor.Components.Common.Menu.Menu? _menuRef;
    private ElementReference _wrapperRef;
    private bool _menuOpenAbove;
    
    /// <summary>
    /// Rebuilt on every access, so it always reflects the current parameters. Transactions needs an
    /// id above zero, and troubleshooting needs a non-empty asset id.
    /// </summary>
    private IReadOnlyDictionary<Action, bool> ActionEnabled => new Dictionary<Action, bool>
    {
        [Action.NavigateToReviewPage] = TransactionId > 0,
        [Action.NavigateToTroubleshootingPage] = !string.IsNullOrEmpty(AssetId),
    };

    private string TransactionsPageRelativeUri => 
        $"/individual/transactions?transactionId={TransactionId}";
    private string TroubleshootingPageRelativeUri =>
        $"/individual/missing-basis-troubleshooting?InitialAssetId={AssetId}";
    
    /// <summary>
    /// The rendered hrefs use these absolute forms, while the click handlers navigate with the
    /// relative paths.
    /// </summary>
    private string TransactionsPageAbsoluteUri => Navigator.ToAbsoluteUri(TransactionsPageRelativeUri).AbsoluteUri;
    private string TroubleshootingPageAbsoluteUri => Navigator.ToAbsoluteUri(TroubleshootingPageRelativeUri).AbsoluteUri;

    /// <summary>
    /// Two enabled actions give 2 * 40 = 80, one gives 40, and none gives 0.
    /// </summary>
    private int MenuHeight => ActionEnabled.Count(o => o.Value) * MenuItemHeight;

    private const string MenuItemTextClass = "text-base font-regular text-gray-800";
    private const string MenuItemTextBoldClass = "font-medium text-base";
    
    /// <summary>
    /// Filters are reset before navigating, so the transactions page does not start from previously
    /// cached filters.
    /// </summary>
    private void NavigateToTransactionsPage()
    {
        Dispatcher.Dispatch(new ResetCachedTransactionFiltersAction());
        Navigator.NavigateTo(TransactionsPageRelativeUri);
    }
    
    private void NavigateToTroubleshootingPage()
    {
        Navigator.NavigateTo(TroubleshootingPageRelativeUri);
    }
    
    /// <summary>
    /// Relies on _wrapperRef and _menuRef captured during an earlier render, so it only works after
    /// the component has rendered. Placement is decided before toggling so the menu opens in the
    /// right direction. StateHasChanged then re-renders so the new OpenAbove value reaches the
    /// Menu.
    /// </summary>
    private async Task ToggleMenuExpand()
    {
        var result = await FixedService.FitsPlacement(Placement.Bottom, _wrapperRef, MenuHeight, Wrapper);

        _menuOpenAbove = !result;

        await _menuRef!.ToggleExpand();
        
        await InvokeAsync(StateHasChanged);
    }

    private string MenuWrapperClass => $"{MenuVisibilityClass} hidden cursor-pointer relative items-center justify-center text-gray-500 transition duration-200 hover:text-gray-950";
    /// <summary>
    /// Yields null when no action is enabled, leaving only "hidden" so the menu never shows.
    /// Otherwise sm:flex reveals it from the sm breakpoint up.
    /// </summary>
    private string? MenuVisibilityClass => ActionEnabled.All(o => !o.Value) ? null : "sm:flex";

    private const string MenuWidthClass = "w-44";

    private const string LinkWrapperClass = "sm:hidden flex flex-col space-y-1";
    private const string LinkContentClass = "flex items-center space-x-1";
    private const string LinkClass = $"block";
    private const string LinkHighlightedTextClass = "font-semibold";

    /// <summary>
    /// Sequence numbers are fixed and must stay unique and stable across renders for diffing.
    /// BuildExpander uses 8–14. The menu items use 16–27 and 28–39, the capture uses 40, and the
    /// page links use 44–58 and 60–74. Edits must keep these ranges from overlapping.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", MenuWrapperClass);
        builder.AddElementReferenceCapture(2, reference => _wrapperRef = reference);

        builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Menu.Menu>(3);
        builder.AddComponentParameter(4, "Width", MenuWidthClass);
        builder.AddComponentParameter(5, "Class", "ml-2");
        builder.AddComponentParameter(6, "OpenAbove", _menuOpenAbove);
        // The bool passed to the expander fragment is ignored, so the icon looks the same whether
        // the menu is open or closed.
        builder.AddAttribute(7, "Expander", (RenderFragment<bool>)(_ => BuildExpander));
        builder.AddAttribute(15, "Items", (RenderFragment)BuildMenuItems);
        // Captures the Menu instance so ToggleMenuExpand can call ToggleExpand on it.
        builder.AddComponentReferenceCapture(40, component => _menuRef = (DorvoVan.UI.Blazor.Components.Common.Menu.Menu)component);
        builder.CloseComponent();

        builder.CloseElement();

        builder.AddMarkupContent(41, "\n\n");

        // This link block is built for both pages without consulting ActionEnabled.
        builder.OpenElement(42, "div");
        builder.AddAttribute(43, "class", LinkWrapperClass);
        BuildPageLink(builder, 44, NavigateToTransactionsPage, TransactionsPageAbsoluteUri, "Transactions");
        builder.AddMarkupContent(59, "\n    ");
        BuildPageLink(builder, 60, NavigateToTroubleshootingPage, TroubleshootingPageAbsoluteUri, "Troubleshooting");
        builder.CloseElement();
    }

    private void BuildExpander(RenderTreeBuilder builder)
    {
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", MenuWrapperClass);
        builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleMenuExpand));
        // Stops the click from bubbling to enclosing elements' onclick handlers.
        builder.AddEventStopPropagationAttribute(11, "onclick", true);

        builder.OpenComponent<Icon>(12);
        builder.AddComponentParameter(13, "Type", IconType.DotsHorizontal);
        builder.AddComponentParameter(14, "Size", (Size?)Size.Large);
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void BuildMenuItems(RenderTreeBuilder builder)
    {
        // Only enabled actions become items, which keeps the item count equal to the one
        // MenuHeight uses.
        if (ActionEnabled[Action.NavigateToReviewPage])
        {
            BuildMenuItem(builder, 16, NavigateToTransactionsPage, TransactionsPageAbsoluteUri, " Transactions");
        }

        if (ActionEnabled[Action.NavigateToTroubleshootingPage])
        {
            BuildMenuItem(builder, 28, NavigateToTroubleshootingPage, TroubleshootingPageAbsoluteUri, "Troubleshooting");
        }
    }

    /// <summary>
    /// Occupies sequence numbers sequence through sequence + 11. The item invokes onClick and wraps
    /// an anchor to the absolute href that reads "Open in" followed by the bold page name.
    /// </summary>
    private void BuildMenuItem(RenderTreeBuilder builder, int sequence, System.Action onClick, string href, string pageName)
    {
        builder.OpenComponent<MenuItem>(sequence);
        builder.AddComponentParameter(sequence + 1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(sequence + 3, "a");
            content.AddAttribute(sequence + 4, "href", href);

            content.OpenElement(sequence + 5, "span");
            content.AddAttribute(sequence + 6, "class", MenuItemTextClass);
            content.AddContent(sequence + 7, "Open in");
            content.CloseElement();

            content.AddMarkupContent(sequence + 8, "\n                        ");

            content.OpenElement(sequence + 9, "span");
            content.AddAttribute(sequence + 10, "class", MenuItemTextBoldClass);
            content.AddContent(sequence + 11, pageName);
            content.CloseElement();

            content.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Occupies sequence numbers sequence through sequence + 14. It renders a TextLink with the
    /// click handler, the absolute href, the page name in bold and a small external-link icon.
    /// </summary>
    private void BuildPageLink(RenderTreeBuilder builder, int sequence, System.Action onClick, string href, string pageName)
    {
        builder.OpenComponent<TextLink>(sequence);
        builder.AddComponentParameter(sequence + 1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddComponentParameter(sequence + 2, "Href", href);
        builder.AddComponentParameter(sequence + 3, "Class", LinkClass);
        builder.AddAttribute(sequence + 4, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(sequence + 5, "div");
            content.AddAttribute(sequence + 6, "class", LinkContentClass);
            content.AddMarkupContent(sequence + 7, "<span>Open in</span>\n            ");

            content.OpenElement(sequence + 8, "span");
            content.AddAttribute(sequence + 9, "class", LinkHighlightedTextClass);
            content.AddContent(sequence + 10, pageName);
            content.CloseElement();

            content.AddMarkupContent(sequence + 11, "\n            ");

            content.OpenComponent<Icon>(sequence + 12);
            content.AddComponentParameter(sequence + 13, "Type", IconType.ExternalLink);
            content.AddComponentParameter(sequence + 14, "Size", (Size?)Size.Small);
            content.CloseComponent();

            content.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Keys of ActionEnabled. Each value maps to one menu item and one navigation handler.
    /// </summary>
    private enum Action
    {
        NavigateToReviewPage,
        NavigateToTroubleshootingPage,
    }
}

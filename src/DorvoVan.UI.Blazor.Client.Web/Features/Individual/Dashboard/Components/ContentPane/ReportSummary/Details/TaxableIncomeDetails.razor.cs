/*
 * Shows a paged, sortable table of a report's taxable income entries inside a fixed placement
 * root, and renders the whole tree by hand instead of from markup. The table asks
 * LoadTaxableIncome for each window of rows; that method sends the report, the classification
 * filter, the window and the current sort to the API client, starts loading the assets those rows
 * mention, and maps each response item through the adapter. Every row is rendered twice, as
 * desktop table cells and as a stacked mobile block, and CSS breakpoint classes decide which one
 * is visible. The sort direction for each sortable column lives in _sortIdentifierDirection, which
 * OnInitialized fills before the header reads it.
 */
using DorvoVan.Numerics;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.Blazor.Components.Common.Table;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.Extensions.Logging;
using AssetModel = DorvoVan.UI.State.Features.Global.Assets.Models.Asset;
using PlacementReferenceRootComponent = DorvoVan.UI.Blazor.Components.Common.PlacementReferenceRoot.PlacementReferenceRoot;
using SkeletonComponent = DorvoVan.UI.Blazor.Components.Common.Skeleton.Skeleton;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary.Details;

public class TaxableIncomeDetails : ReportSummaryDetailsBase<ReportEntryValues>
{
    /// <summary>
    /// Passed to GetDateString for the date half of every timestamp; the time half uses the "t"
    /// standard short-time pattern.
    /// </summary>
    private const string DateFormat = "MMM d, yyyy";
    private const string TimeFormat = "t";
    /// <summary>
    /// Desktop cells are hidden below the sm breakpoint, so narrow screens see only the mobile
    /// block that BuildRow adds to the same row.
    /// </summary>
    private const string DesktopCellClass = "hidden sm:table-cell";
    private const string DesktopNumericCellClass = "text-right hidden sm:table-cell";
    private const string MobileLabelClass = "font-normal text-gray-700 shrink-0 mr-1";
    private const string MobileRowClass = "flex justify-between mt-2";

    /// <summary>
    /// The placeholder row uses no instance state, so one static delegate built from
    /// BuildLoadingRow is shared by every instance of the component.
    /// </summary>
    private static readonly RenderFragment LoadingRow = BuildLoadingRow;

    [Inject]
    public required IAdapter<ReportEntryValues, IncomingEntry> Adapter { get; set; }

    [Inject]
    public required IApiRequestErrorHandler ApiRequestErrorHandler { get; set; }

    /// <summary>
    /// Items provider for the virtualized table, called with the start index and count of the rows
    /// it needs next. SelectedReportId is dereferenced with "!", so a report must already be
    /// selected when the table first asks for rows.
    /// </summary>
    private async Task<ItemsProviderResult<ReportEntryValues>> LoadTaxableIncome(ItemsProviderRequest request)
    {
        try
        {
            // A null classification list is sent as null rather than as an empty list.
            // ActiveSort.Key holds a column name such as "Timestamp", matching the SortIdentifier
            // values set in BuildTableHeader.
            IncomingEntryPaginatedResponse response = await Client.GetIncomingEntriesAsync(
                IndividualState.Value.IndividualId,
                ReportState.Value.SelectedReportId!.Value,
                ReportSummaryDetails?.Classifications?.Select(c => c.Value),
                null,
                request.StartIndex,
                request.Count,
                ActiveSort.Key,
                SortOrder);

            // Each asset identifier is passed once, so ten rows that share one asset give
            // LoadAssets a single value.
            IEnumerable<string> assets = response.Items.Select(x => x.Asset).Distinct();
            LoadAssets(assets);

            // TotalItemCount gives the table the size of the full list, not of this page, so it
            // can size its scroll area.
            return new ItemsProviderResult<ReportEntryValues>(
                response.Items.Select(x => Adapter.ToLocal(x)),
                response.TotalItemCount);
        }
        catch (ApiException exception)
        {
            // API failures go to the shared error handler; the false argument is passed through
            // unchanged.
            await ApiRequestErrorHandler.TryHandleError(exception, false);
        }
        catch (Exception exception)
        {
            // Any other failure is only logged; both catch paths fall through to the empty result
            // below, so a failed load leaves the table without rows instead of throwing into the
            // renderer.
            Logger.LogError(exception, "Exception");
        }

        return EmptyItemsProviderResult;
    }

    /// <summary>
    /// Runs the base initialization first, then sets the starting sort state.
    /// </summary>
    protected override void OnInitialized()
    {
        base.OnInitialized();

        // BuildTableHeader indexes this dictionary by both keys, so each must be present before
        // the first render or the lookup throws. Timestamp starts ascending; a null
        // FairMarketValue direction means that column starts unsorted.
        _sortIdentifierDirection = new Dictionary<string, SortDirection?>
        {
            { nameof(ReportEntryValues.Timestamp), SortDirection.Ascending },
            { nameof(ReportEntryValues.FairMarketValue), null}
        };
    }

    /// <summary>
    /// The component reference is stored in _placementReferenceRoot, and IsFixed is passed as true.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PlacementReferenceRootComponent>(0);
        builder.AddComponentParameter(1, "Class", SummaryDetailsWrapperClass);
        builder.AddComponentParameter(2, "IsFixed", true);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)BuildDetailsContent);
        // Sequence 151 is above every number used in the child fragments, so it cannot clash with
        // them.
        builder.AddComponentReferenceCapture(151, component => _placementReferenceRoot = (PlacementReferenceRootComponent)component);
        builder.CloseComponent();
    }

    /// <summary>
    /// Puts the header with its close button above a wrapper div whose element reference is kept in
    /// _tableWrapper, and the table sits inside that div.
    /// </summary>
    private void BuildDetailsContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ReportSummaryDetailsHeader>(4);
        builder.AddComponentParameter(5, "Title", Title);
        builder.AddComponentParameter(6, "Subtitle", Subtitle);
        builder.AddComponentParameter(7, "OnCloseClick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
        builder.CloseComponent();

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", TableWrapperClass(false));
        builder.AddElementReferenceCapture(11, element => _tableWrapper = element);

        builder.OpenComponent<Table<ReportEntryValues>>(12);
        // A fixed row size of 44 and an overscan of 20 rows are passed to the virtualized table.
        builder.AddComponentParameter(14, "ItemSize", 44);
        builder.AddComponentParameter(15, "OverscanCount", 20);
        builder.AddComponentParameter(16, "GetItems",
            (Func<ItemsProviderRequest, Task<ItemsProviderResult<ReportEntryValues>>>)LoadTaxableIncome);
        builder.AddComponentParameter(17, "BodyRowClass", TableBodyRowClass);
        builder.AddComponentParameter(18, "HeaderRowClass", TableHeaderRowClass);
        builder.AddComponentParameter(19, "HeaderClass", TableHeaderClass);
        builder.AddComponentParameter(20, "BodyClass", TableBodyClass);
        builder.AddComponentParameter(22, "Header", (RenderFragment)BuildTableHeader);
        builder.AddComponentParameter(56, "RowTemplate", (RenderFragment<ReportEntryValues>)BuildRow);
        // Shown while a row's data is still loading.
        builder.AddComponentParameter(134, "Placeholder", LoadingRow);
        builder.AddComponentReferenceCapture(150, table => _table = (Table<ReportEntryValues>)table);
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Five header cells line up with the five desktop cells that BuildRow emits per row; the last
    /// one is empty and only reserves width for the menu column.
    /// </summary>
    private void BuildTableHeader(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TableHeaderCell>(23);
        builder.AddComponentParameter(24, "Class", "w-64 font-medium");
        builder.AddComponentParameter(25, "ChildContent",
            (RenderFragment)(content => content.AddMarkupContent(26, "<span class=\"ml-6\">Amount</span>")));
        builder.CloseComponent();

        builder.OpenComponent<TableHeaderCell>(28);
        // Timestamp and Market Value are the only sortable columns; both send their clicks to
        // HandleSortChange and read their current direction from _sortIdentifierDirection.
        builder.AddComponentParameter(29, "OnClick", EventCallback.Factory.Create<TableHeaderCell.SortEventArgs>(this, HandleSortChange));
        builder.AddComponentParameter(30, "Class", "w-36 font-medium");
        builder.AddComponentParameter(31, "SortDirection", _sortIdentifierDirection[nameof(ReportEntryValues.Timestamp)]);
        // nameof keeps the identifier equal to the dictionary key and to the property name.
        builder.AddComponentParameter(32, "SortIdentifier", nameof(ReportEntryValues.Timestamp));
        builder.AddComponentParameter(33, "SortEnabled", true);
        builder.AddComponentParameter(34, "ChildContent", (RenderFragment)(content => content.AddContent(35, "Timestamp")));
        builder.CloseComponent();

        builder.OpenComponent<TableHeaderCell>(37);
        builder.AddComponentParameter(38, "Class", "text-right w-44 font-medium");
        builder.AddComponentParameter(39, "ContentClass", "justify-end");
        builder.AddComponentParameter(40, "ChildContent", (RenderFragment)(content => content.AddContent(41, "Price At Date Acquired")));
        builder.CloseComponent();

        builder.OpenComponent<TableHeaderCell>(43);
        builder.AddComponentParameter(44, "OnClick", EventCallback.Factory.Create<TableHeaderCell.SortEventArgs>(this, HandleSortChange));
        builder.AddComponentParameter(45, "Class", "text-right w-36 font-medium");
        builder.AddComponentParameter(46, "SortDirection", _sortIdentifierDirection[nameof(ReportEntryValues.FairMarketValue)]);
        builder.AddComponentParameter(47, "SortIdentifier", nameof(ReportEntryValues.FairMarketValue));
        builder.AddComponentParameter(48, "SortEnabled", true);
        // The sort icon goes on the left because this column's content is right-aligned.
        builder.AddComponentParameter(49, "SortIconPlacement", Placement.Left);
        builder.AddComponentParameter(50, "ContentClass", "justify-end");
        builder.AddComponentParameter(51, "ChildContent", (RenderFragment)(content => content.AddContent(52, "Market Value")));
        builder.CloseComponent();

        builder.OpenComponent<TableHeaderCell>(54);
        builder.AddComponentParameter(55, "Class", TableHeaderMenuCellSpacingClass);
        builder.CloseComponent();
    }

    /// <summary>
    /// Looks up the asset once per row and reuses it for both the desktop and the mobile amount.
    /// </summary>
    private RenderFragment BuildRow(ReportEntryValues entry) => builder =>
    {
        AssetModel asset = AssetsState.Value.GetAsset(entry.AssetId);

        builder.OpenElement(57, "td");
        builder.AddAttribute(58, "class", DesktopCellClass);
        AddAmount(builder, 59, entry, asset, "w-64 ml-6");
        builder.CloseElement();

        builder.OpenElement(64, "td");
        builder.AddAttribute(65, "class", DesktopCellClass);
        AddTimestamp(builder, 66, entry.Timestamp);
        builder.CloseElement();

        builder.OpenElement(74, "td");
        builder.AddAttribute(75, "class", DesktopNumericCellClass);
        // The price is cast to BigDecimal before it goes to GetCurrencyString.
        builder.AddContent(76, GetCurrencyString((BigDecimal)entry.PriceAtDateAcquired));
        builder.CloseElement();

        builder.OpenElement(78, "td");
        builder.AddAttribute(79, "class", DesktopNumericCellClass);
        builder.AddContent(80, GetCurrencyString((BigDecimal)entry.FairMarketValue));
        builder.CloseElement();

        builder.OpenElement(82, "td");
        builder.AddAttribute(83, "class", DesktopCellClass);
        AddMenu(builder, 84, entry);
        builder.CloseElement();

        // Mobile block: sm:hidden hides it at the sm breakpoint and above, the opposite of the
        // desktop cells, so only one layout shows at a time. Each label and value pair sits in a
        // flex row with justify-between, so the label is on the left and the value on the right.
        builder.OpenElement(87, "div");
        builder.AddAttribute(88, "class", "px-6 h-44 px-6 my-3 text-lg sm:hidden flex flex-col justify-center w-screen");

        builder.OpenElement(89, "div");
        builder.AddAttribute(90, "class", "flex justify-between");
        AddMobileLabel(builder, 91, "div", "Amount: ");
        // Reuses the amount helper with a narrower, right-aligned class than the desktop cell.
        AddAmount(builder, 95, entry, asset, "w-48 justify-end");
        builder.CloseElement();

        builder.OpenElement(100, "div");
        builder.AddAttribute(101, "class", MobileRowClass);
        AddMobileLabel(builder, 102, "div", "Timestamp: ");
        builder.OpenElement(106, "div");
        AddTimestamp(builder, 107, entry.Timestamp);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(115, "div");
        builder.AddAttribute(116, "class", MobileRowClass);
        AddMobileLabel(builder, 117, "span", "Price At Date Acquired: ");
        builder.AddContent(121, GetCurrencyString((BigDecimal)entry.PriceAtDateAcquired));
        builder.CloseElement();

        builder.OpenElement(123, "div");
        builder.AddAttribute(124, "class", MobileRowClass);
        AddMobileLabel(builder, 125, "span", "Market Value: ");
        builder.AddContent(129, GetCurrencyString((BigDecimal)entry.FairMarketValue));
        builder.CloseElement();

        // Thin divider between the values and the row menu in the mobile layout.
        builder.AddMarkupContent(130, "<div class=\"h-px bg-gray-200 my-3\"></div>");

        builder.OpenElement(131, "div");
        AddMenu(builder, 132, entry);
        builder.CloseElement();

        builder.CloseElement();
    };

    /// <summary>
    /// Helpers take a base sequence number and add fixed offsets, so each call site needs a free
    /// range: AddAmount uses base to base+3, AddTimestamp base to base+6, AddMobileLabel base to
    /// base+2 and AddMenu base to base+1. The call sites in BuildRow leave those ranges free, for
    /// example AddTimestamp at 66 uses 66 to 72 and the next frame is 74.
    /// </summary>
    private static void AddAmount(RenderTreeBuilder builder, int sequence, ReportEntryValues entry, AssetModel asset, string cssClass)
    {
        builder.OpenComponent<ReportSummaryDetailsAmount>(sequence);
        builder.AddComponentParameter(sequence + 1, "Amount", entry.Amount);
        builder.AddComponentParameter(sequence + 2, "Asset", asset);
        builder.AddComponentParameter(sequence + 3, "Class", cssClass);
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders the date in one span and the time in a lighter span, with a space in between.
    /// </summary>
    private void AddTimestamp(RenderTreeBuilder builder, int sequence, DateTimeOffset timestamp)
    {
        builder.OpenElement(sequence, "span");
        builder.AddAttribute(sequence + 1, "class", "mr-1.5");
        builder.AddContent(sequence + 2, GetDateString(timestamp, DateFormat));
        builder.CloseElement();
        builder.AddMarkupContent(sequence + 3, " ");
        builder.OpenElement(sequence + 4, "span");
        builder.AddAttribute(sequence + 5, "class", "font-regular text-gray-800");
        builder.AddContent(sequence + 6, GetTimeString(timestamp, TimeFormat));
        builder.CloseElement();
    }

    /// <summary>
    /// The menu is given the entry's ledger entry id as its TransactionId.
    /// </summary>
    private static void AddMenu(RenderTreeBuilder builder, int sequence, ReportEntryValues entry)
    {
        builder.OpenComponent<ReportSummaryDetailsMenu>(sequence);
        builder.AddComponentParameter(sequence + 1, "TransactionId", entry.LedgerEntryId);
        builder.CloseComponent();
    }

    /// <summary>
    /// The element name is supplied by the caller, so a label can be a div or a span to suit its
    /// row; shrink-0 stops it from shrinking when the value beside it is long.
    /// </summary>
    private static void AddMobileLabel(RenderTreeBuilder builder, int sequence, string elementName, string text)
    {
        builder.OpenElement(sequence, elementName);
        builder.AddAttribute(sequence + 1, "class", MobileLabelClass);
        builder.AddContent(sequence + 2, text);
        builder.CloseElement();
    }

    /// <summary>
    /// A single cell spans every column via colspan and is taller on mobile (h-44) than on desktop
    /// (sm:h-10).
    /// </summary>
    private static void BuildLoadingRow(RenderTreeBuilder builder)
    {
        builder.OpenElement(135, "td");
        builder.AddAttribute(136, "colspan", "100%");
        builder.AddAttribute(137, "class", "h-44 sm:h-10");

        builder.OpenElement(138, "div");
        builder.AddAttribute(139, "class", "px-6 flex flex-col justify-center space-y-3");

        // The first skeleton bar shows at every width; the next two carry sm:hidden, so mobile
        // shows three bars to fill its taller row and desktop shows one.
        builder.OpenComponent<SkeletonComponent>(140);
        builder.AddComponentParameter(141, "Height", "h-4.5");
        builder.CloseComponent();

        builder.OpenComponent<SkeletonComponent>(143);
        builder.AddComponentParameter(144, "Height", "h-4.5");
        builder.AddComponentParameter(145, "Class", "sm:hidden");
        builder.CloseComponent();

        builder.OpenComponent<SkeletonComponent>(147);
        builder.AddComponentParameter(148, "Height", "h-4.5");
        builder.AddComponentParameter(149, "Class", "sm:hidden");
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }
}

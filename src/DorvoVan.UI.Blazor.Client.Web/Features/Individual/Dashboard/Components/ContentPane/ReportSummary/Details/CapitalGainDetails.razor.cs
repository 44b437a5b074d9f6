/*
 * Renders a filterable, sortable, virtualized table of capital gain records for the selected
 * report, showing each record as table cells from the sm breakpoint up and as a stacked card below
 * it. OnInitializedAsync seeds the date range and default sort, then fetches the distinct asset
 * ids that fill the asset filter. After that, the table pulls rows on demand through
 * LoadCapitalGains, which sends the current term, return type, asset and millisecond bounds to the
 * report service. The filter handlers update those fields, set _filterChanged and call
 * ReloadSummaryDetails. The empty-state message replaces the table only when the first fetch after
 * a filter change returns no items.
 */
using System.Collections.Immutable;
using DorvoVan.Common.Enums;
using DorvoVan.Messaging.ReportService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary.Details.Filters;
using DorvoVan.UI.Blazor.Components.Common.PlacementReferenceRoot;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Common.Table;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.Numerics;
using DorvoVan.UI.Blazor.Components.Models;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.Extensions.Logging;
using DorvoVan.UI.Common.Helpers;
using CapitalGain = DorvoVan.UI.State.Features.Individual.Report.Models.CapitalGain;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary.Details;

public class CapitalGainDetails : ReportSummaryDetailsBase<CapitalGain>
{
    [Inject]
    public DorvoVan.UI.API.Clients.Abstractions.IApiRequestErrorHandler ApiRequestErrorHandler { get; set; } = null!;
    [Inject]
    public State.Abstractions.IAdapter<CapitalGain, API.Clients.ReportService.CapitalGain> CapitalGainAdapter { get; set; } = null!;

    [Inject] 
    public API.Clients.ReportService.ReportServiceClient ReportServiceClient { get; set; } = null!;
    
    private string _selectedAsset = string.Empty;

    /// <summary>
    /// Recomputed on each access. It keeps only the assets in AssetsState whose key appears in
    /// _assetIds, so it stays empty until LoadAssets succeeds.
    /// </summary>
    private IImmutableSet<Asset> Assets => AssetsState.Value.Assets
        .Where(o => _assetIds.Contains(o.Key))
        .Select(o => o.Value)
        .ToImmutableHashSet();
    
    /// <summary>
    /// When no report is selected, a new default OverviewValues is returned instead of null.
    /// </summary>
    private OverviewValues OverviewValues => ReportState.Value.SelectedReport != null ? ReportState.Value.SelectedReport.OverviewValues : new OverviewValues();

    /// <summary>
    /// Maps the Type string onto the service's term filter, for example "LongTermCapitalGain" gives
    /// Term.Long. Any other Type gives null, which both service calls receive unchanged.
    /// </summary>
    private Term? Term => Type switch
    {
        "LongTermCapitalGain" => API.Clients.ReportService.Term.Long,
        "ShortTermCapitalGain" => API.Clients.ReportService.Term.Short,
        _ => null,
    };
    
    /// <summary>
    /// Maps the Type string onto the service's return-type filter, for example "TotalLoss" gives
    /// ReturnType.Loss. Any other Type gives null.
    /// </summary>
    private ReturnType? ReturnType => Type switch
    {
        "TotalProfit" => API.Clients.ReportService.ReturnType.Profit,
        "TotalLoss" => API.Clients.ReportService.ReturnType.Loss,
        _ => null,
    };
    
    private Guid IndividualId => IndividualState.Value.IndividualId;
    /// <summary>
    /// Requires a selected report, because reading Value on an empty Nullable&lt;Guid&gt; throws
    /// InvalidOperationException.
    /// </summary>
    private Guid ReportId => ReportState.Value.SelectedReportId!.Value;

    /// <summary>
    /// Always null. Both service requests receive it unchanged as their zero-basis argument.
    /// </summary>
    private static bool? AssumedZeroBasis => null;

    /// <summary>
    /// Unix-millisecond bounds sent to both service calls. Both stay null until the first date
    /// range change and are then always set, either parsed or taken from ReportRange.
    /// </summary>
    private long? _startingAtMs;
    private long? _endingAtMs;
    /// <summary>
    /// Starts empty and is replaced by the ids returned in LoadAssets. It is the source for Assets.
    /// </summary>
    private IEnumerable<string> _assetIds = [];

    /// <summary>
    /// Set by either filter handler and cleared in LoadCapitalGains' finally block. As a result,
    /// only the first fetch after a filter change can turn on the empty-state message.
    /// </summary>
    private bool _filterChanged = false;

    /// <summary>
    /// Holds null until OnInitializedAsync assigns it. RenderFilters reads it, so that assignment
    /// has to happen before the first render.
    /// </summary>
    private DateRange _dateRange = null!;

    /// <summary>
    /// These fields must be updated before the reload, so that any fetch triggered afterwards sends
    /// the new bounds.
    /// </summary>
    private async Task HandleDateRangeValueChanged(DateRange dateRange)
    {
        _dateRange = dateRange;
        _filterChanged = true;

        // StartDate is read as a millisecond count. If it does not parse, including when it is
        // null or empty, the start of ReportRange is used instead. For example, "1000" becomes
        // 1000, and "" becomes ReportRange.Item1 in milliseconds.
        _startingAtMs = long.TryParse(dateRange.StartDate, out var startMs) 
            ? startMs
            : ReportRange.Item1.ToUnixTimeMilliseconds();;
                
        // Follows the same rule as the start bound, falling back to the end of ReportRange.
        _endingAtMs = long.TryParse(dateRange.EndDate, out var endMs) 
            ? endMs 
            : ReportRange.Item2.ToUnixTimeMilliseconds(); 
                
        await ReloadSummaryDetails();
    }
    
    /// <summary>
    /// The selected asset string is stored as given and sent to later capital gain fetches. The
    /// asset list itself is not fetched again here, so the filter keeps offering the ids loaded
    /// earlier.
    /// </summary>
    private async Task HandleAssetsFilterValueChanged(string selectedAsset)
    {
        _selectedAsset = selectedAsset;
        _filterChanged = true;
        
        await ReloadSummaryDetails();
    }

    /// <summary>
    /// Requests the distinct asset ids that match the same filters used for the rows. When this
    /// runs from OnInitializedAsync, _selectedAsset is empty and both bounds are null. The ids are
    /// stored and also passed to the inherited LoadAssets overload. An ApiException goes to the
    /// error handler and leaves _assetIds unchanged. Other exceptions are not caught here.
    /// </summary>
    private async Task LoadAssets()
    {
        try
        {
            _assetIds = await ReportServiceClient.GetDistinctCapitalGainsAssetsAsync(
                IndividualId, 
                ReportId, 
                Term, 
                AssumedZeroBasis,
                _selectedAsset,
                _startingAtMs,
                _endingAtMs,
                ReturnType);
            
            LoadAssets(_assetIds);
        }
        catch (ApiException exception)
        {
            await ApiRequestErrorHandler.TryHandleError(exception);
        }
    }
    
    /// <summary>
    /// Items provider for the virtualized table. The request's StartIndex and Count select the page
    /// window, and the inherited ActiveSort key and SortOrder set the ordering. The filter
    /// arguments match those used in LoadAssets. The returned TotalItemCount lets the table size
    /// itself without loading every row.
    /// </summary>
    private async Task<ItemsProviderResult<CapitalGain>> LoadCapitalGains(ItemsProviderRequest request)
    {
        try
        {
            var capitalGains = await Client.GetCapitalGainsAsync(
                IndividualId, 
                ReportId, 
                request.StartIndex,
                request.Count, 
                ActiveSort.Key, 
                SortOrder, 
                Term, 
                AssumedZeroBasis,
                _selectedAsset,
                _startingAtMs,
                _endingAtMs,
                ReturnType);

            // Example: the user picks an asset with no sales, the call returns no items, and
            // _filterChanged is true, so the empty state shows. An empty page fetched without a
            // filter change sets EmptyStateVisible to false and keeps the table.
            if (_filterChanged && !capitalGains.Items.Any())
            {
                EmptyStateVisible = true;
            }
            else
            {
                EmptyStateVisible = false;
            }

            // Each service item is converted to the local CapitalGain by the adapter. Select is
            // lazy, so the conversion runs when the result is enumerated.
            return new ItemsProviderResult<CapitalGain>(capitalGains.Items.Select(x => CapitalGainAdapter.ToLocal(x)),
                capitalGains.TotalItemCount);
        }
        catch (ApiException exception)
        {
            // Both failure paths hand the table an empty result rather than rethrowing, so the
            // table stays usable after an error.
            await ApiRequestErrorHandler.TryHandleError(exception);
            return EmptyItemsProviderResult;
        }
        catch (Exception exception)
        {
            Logger.LogError(exception, "Exception");
            return EmptyItemsProviderResult;
        }
        finally
        {
            // Runs after success and after both catch paths, so a failed fetch also consumes the
            // filter-change flag.
            _filterChanged = false;
        }
    }

    /// <summary>
    /// The order matters. _dateRange and the sort map must exist before the first render reads
    /// them, and the asset ids are requested before the base initialization runs.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        _dateRange = new DateRange(ReportRange);
        
        // Every key that RenderSortableHeaderCell looks up must be present here, or indexing
        // throws KeyNotFoundException. The nameof values match the literal identifiers used in
        // RenderTableHeader. DateSold starts descending and the other columns start unsorted.
        _sortIdentifierDirection = new Dictionary<string, SortDirection?>()
        {
            { nameof(CapitalGain.DateAcquired), default },
            { nameof(CapitalGain.DateSold), SortDirection.Descending },
            { nameof(CapitalGain.CostBasis), default },
            { nameof(CapitalGain.Proceeds), default },
            { nameof(CapitalGain.GainLoss), default }
        };

        await LoadAssets();
        await base.OnInitializedAsync();
    }

    /// <summary>
    /// Zero and null both fall through to gray. For example, -12.5 gives "text-danger-300" and 3
    /// gives "text-success-300".
    /// </summary>
    private string CapitalGainsClass(double? value) => value switch
    {
        > 0 => "text-success-300",
        < 0 => "text-danger-300",
        _ => "text-gray-800",
    };
    
    /// <summary>
    /// Uses the same sign rule as CapitalGainsClass, so a null or zero value shows the neutral
    /// "Gain/Loss".
    /// </summary>
    private string CapitalGainsLabel(double? value) => value switch
    {
        > 0 => "Gain",
        < 0 => "Loss",
        _ => "Gain/Loss",
    };

    /// <summary>
    /// Wraps all content in a fixed PlacementReferenceRoot and stores the created instance in
    /// _placementReferenceRoot.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PlacementReferenceRoot>(0);
        builder.AddComponentParameter(1, "Class", SummaryDetailsWrapperClass);
        builder.AddComponentParameter(2, "IsFixed", true);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)RenderContent);
        builder.AddComponentReferenceCapture(4, value => _placementReferenceRoot = (PlacementReferenceRoot)value);
        builder.CloseComponent();
    }

    private void RenderContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ReportSummaryDetailsHeader>(0);
        builder.AddComponentParameter(1, "SummaryValue", ReportSummaryDetails?.Value);
        builder.AddComponentParameter(2, "Title", Title);
        builder.AddComponentParameter(3, "Subtitle", Subtitle);
        builder.AddComponentParameter(4, "OnCloseClick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
        builder.AddAttribute(5, "Filters", (RenderFragment)RenderFilters);
        builder.CloseComponent();

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", TableWrapperClass(false));
        builder.AddElementReferenceCapture(8, value => _tableWrapper = value);
        // Either the message or the table is rendered, never both. While the message shows, no
        // Table exists to call LoadCapitalGains.
        if (EmptyStateVisible)
        {
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", ContentCenterClass);
            builder.AddContent(11, "No capital gains found for provided date range.");
            builder.CloseElement();
        }
        else
        {
            builder.OpenComponent<Table<CapitalGain>>(12);
            builder.AddComponentParameter(13, "Virtualize", true);
            builder.AddComponentParameter(14, "ItemSize", 44);
            builder.AddComponentParameter(15, "OverscanCount", 20);
            // The table fetches its rows only through this delegate, so every scroll window goes
            // through LoadCapitalGains with the current filter fields.
            builder.AddComponentParameter(16, "GetItems",
                new Func<ItemsProviderRequest, Task<ItemsProviderResult<CapitalGain>>>(LoadCapitalGains));
            builder.AddComponentParameter(17, "BodyRowClass", TableBodyRowClass);
            builder.AddComponentParameter(18, "BodyRowHeightClass", "h-60 sm:h-11");
            builder.AddComponentParameter(19, "HeaderRowClass", TableHeaderRowClass);
            builder.AddComponentParameter(20, "HeaderClass", TableHeaderClass);
            builder.AddComponentParameter(21, "BodyClass", TableBodyClass);
            builder.AddComponentParameter(22, "FirstPagePlaceholderCount", 1);
            builder.AddComponentParameter(23, "Header", (RenderFragment)RenderTableHeader);
            builder.AddComponentParameter(24, "RowTemplate", (RenderFragment<CapitalGain>)RenderCapitalGainRow);
            builder.AddComponentParameter(25, "Placeholder", (RenderFragment)RenderPlaceholder);
            builder.AddComponentReferenceCapture(26, value => _table = (Table<CapitalGain>)value);
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Each filter reports changes through an EventCallback created with this component as the
    /// receiver.
    /// </summary>
    private void RenderFilters(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DateTimeFilter>(0);
        builder.AddComponentParameter(1, "DateRange", _dateRange);
        builder.AddComponentParameter(2, "ReportRange", ReportRange);
        builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<DateRange>(this, HandleDateRangeValueChanged));
        builder.CloseComponent();

        builder.OpenComponent<AssetsFilter>(4);
        builder.AddComponentParameter(5, "SelectedAsset", _selectedAsset);
        // Assets is rebuilt from _assetIds on each render, so the filter always reflects the most
        // recently loaded ids.
        builder.AddComponentParameter(6, "Assets", Assets);
        builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, HandleAssetsFilterValueChanged));
        builder.CloseComponent();
    }

    private void RenderTableHeader(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TableHeaderCell>(0);
        builder.AddComponentParameter(1, "Class", "w-52 font-medium");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            content.AddMarkupContent(0, "<span class=\"ml-6\">Amount</span>")));
        builder.CloseComponent();

        RenderSortableHeaderCell(builder, 3, "DateAcquired", "Date Acquired", "w-52 2xl:w-48 font-medium", null);
        RenderSortableHeaderCell(builder, 4, "DateSold", "Date Sold", "w-52 2xl:w-48 font-medium", null);
        RenderSortableHeaderCell(builder, 5, "CostBasis", "Cost Basis", "w-30 font-medium", "justify-end text-right");
        RenderSortableHeaderCell(builder, 6, "Proceeds", "Proceeds", "w-30 font-medium", "justify-end");
        RenderSortableHeaderCell(builder, 7, "GainLoss", "Gain/Loss", "w-30 font-medium", "justify-end");

        builder.OpenComponent<TableHeaderCell>(8);
        builder.AddComponentParameter(9, "Class", TableHeaderMenuCellSpacingClass);
        builder.CloseComponent();
    }

    /// <summary>
    /// OpenRegion gives each call its own sequence scope, so the inner numbers 0 to 8 do not
    /// collide across the five columns. A non-null contentClass also moves the sort icon to the
    /// left. The current direction comes from _sortIdentifierDirection, so sortIdentifier must be
    /// one of its keys.
    /// </summary>
    private void RenderSortableHeaderCell(RenderTreeBuilder builder, int sequence, string sortIdentifier, string title,
        string cellClass, string? contentClass)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<TableHeaderCell>(0);
        // Every sortable header routes clicks to the inherited HandleSortChange.
        builder.AddComponentParameter(1, "OnClick", EventCallback.Factory.Create<TableHeaderCell.SortEventArgs>(this, HandleSortChange));
        builder.AddComponentParameter(2, "SortDirection", _sortIdentifierDirection[sortIdentifier]);
        builder.AddComponentParameter(3, "SortIdentifier", sortIdentifier);
        builder.AddComponentParameter(4, "SortEnabled", true);
        if (contentClass != null)
        {
            builder.AddComponentParameter(5, "SortIconPlacement", Placement.Left);
            builder.AddComponentParameter(6, "ContentClass", contentClass);
        }
        builder.AddComponentParameter(7, "Class", cellClass);
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(content => content.AddContent(0, title)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds one row in two layouts at once. Seven td cells are hidden below sm, and a stacked div
    /// is hidden from sm up. The formatted strings and the gain/loss color class are computed once
    /// here and shared by both layouts.
    /// </summary>
    private RenderFragment RenderCapitalGainRow(CapitalGain capitalGain) => builder =>
    {
        // The asset is looked up by the row's AssetId and passed to both amount displays.
        var asset = AssetsState.Value.GetAsset(capitalGain.AssetId);
        var dateAcquired = GetDateString(capitalGain.DateAcquired, "MMM d, yyyy");
        var timeAcquired = GetTimeString(capitalGain.DateAcquired, "t");
        var dateSold = GetDateString(capitalGain.DateSold, "MMM d, yyyy");
        var timeSold = GetTimeString(capitalGain.DateSold, "t");
        var costBasis = GetCurrencyString((BigDecimal)capitalGain.CostBasis);
        var proceeds = GetCurrencyString((BigDecimal)capitalGain.Proceeds);
        var gainLoss = GetCurrencyString((BigDecimal)capitalGain.GainLoss);
        // The same color class is applied to the desktop cell and to the mobile value, so the two
        // layouts always agree on sign.
        var gainLossClass = CapitalGainsClass(capitalGain.GainLoss);

        builder.OpenElement(0, "td");
        builder.AddAttribute(1, "class", "hidden sm:table-cell");
        builder.OpenComponent<ReportSummaryDetailsAmount>(2);
        builder.AddComponentParameter(3, "Amount", (double?)capitalGain.Amount);
        builder.AddComponentParameter(4, "Asset", asset);
        builder.AddComponentParameter(5, "Class", "w-52 xl:w-56 2xl:w-64 ml-6");
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(6, "td");
        builder.AddAttribute(7, "class", "hidden sm:table-cell");
        RenderDateTime(builder, 8, dateAcquired, timeAcquired);
        builder.CloseElement();

        builder.OpenElement(9, "td");
        builder.AddAttribute(10, "class", "hidden sm:table-cell");
        RenderDateTime(builder, 11, dateSold, timeSold);
        builder.CloseElement();

        builder.OpenElement(12, "td");
        builder.AddAttribute(13, "class", "text-right hidden sm:table-cell");
        builder.AddContent(14, costBasis);
        builder.CloseElement();

        builder.OpenElement(15, "td");
        builder.AddAttribute(16, "class", "text-right hidden sm:table-cell");
        builder.AddContent(17, proceeds);
        builder.CloseElement();

        builder.OpenElement(18, "td");
        builder.AddAttribute(19, "class", $"text-right {gainLossClass} hidden sm:table-cell");
        builder.AddContent(20, gainLoss);
        builder.CloseElement();

        builder.OpenElement(21, "td");
        builder.AddAttribute(22, "class", "hidden sm:table-cell");
        builder.OpenComponent<ReportSummaryDetailsMenu>(23);
        // The row's LedgerEntryId is passed to the menu as its TransactionId, in both layouts.
        builder.AddComponentParameter(24, "TransactionId", capitalGain.LedgerEntryId);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "px-6 h-72 px-6 my-3 text-lg sm:hidden flex flex-col justify-center w-screen");

        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "class", "flex justify-between");
        builder.OpenElement(29, "div");
        builder.AddAttribute(30, "class", "font-normal text-gray-700 shrink-0 mr-1");
        builder.AddContent(31, "Amount: ");
        builder.CloseElement();
        builder.OpenComponent<ReportSummaryDetailsAmount>(32);
        builder.AddComponentParameter(33, "Amount", (double?)capitalGain.Amount);
        builder.AddComponentParameter(34, "Asset", asset);
        builder.AddComponentParameter(35, "Class", "w-48 justify-end");
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(36, "<div class=\"h-px bg-gray-200 my-3\"></div>");

        builder.OpenElement(37, "div");
        builder.AddAttribute(38, "class", "flex justify-between");
        builder.OpenElement(39, "div");
        builder.AddAttribute(40, "class", "font-normal text-gray-700 shrink-0 mr-1");
        builder.AddContent(41, "Acquired on: ");
        builder.CloseElement();
        builder.OpenElement(42, "div");
        RenderDateTime(builder, 43, dateAcquired, timeAcquired);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(44, "div");
        builder.AddAttribute(45, "class", "flex justify-between mt-2");
        builder.OpenElement(46, "div");
        builder.AddAttribute(47, "class", "font-normal text-gray-700 shrink-0 mr-1");
        builder.AddContent(48, "Sold on: ");
        builder.CloseElement();
        builder.OpenElement(49, "div");
        RenderDateTime(builder, 50, dateSold, timeSold);
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(51, "<div class=\"h-px bg-gray-200 my-3\"></div>");

        builder.OpenElement(52, "div");
        builder.AddAttribute(53, "class", "flex justify-between");
        builder.OpenElement(54, "span");
        builder.AddAttribute(55, "class", "font-normal text-gray-700 shrink-0 mr-1");
        builder.AddContent(56, "Proceeds: ");
        builder.CloseElement();
        builder.AddContent(57, proceeds);
        builder.CloseElement();

        builder.OpenElement(58, "div");
        builder.AddAttribute(59, "class", "flex justify-between mt-2");
        builder.OpenElement(60, "span");
        builder.AddAttribute(61, "class", "font-normal text-gray-700 shrink-0 mr-1");
        builder.AddContent(62, "Cost Basis: ");
        builder.CloseElement();
        builder.AddContent(63, costBasis);
        builder.CloseElement();

        builder.OpenElement(64, "div");
        builder.AddAttribute(65, "class", "flex justify-between mt-2");
        builder.OpenElement(66, "span");
        builder.AddAttribute(67, "class", "font-normal text-gray-700 shrink-0 mr-1");
        // The mobile label follows the sign. For example, a GainLoss of -4 shows "Loss: " in the
        // danger color, and 0 shows "Gain/Loss: ".
        builder.AddContent(68, CapitalGainsLabel(capitalGain.GainLoss));
        builder.AddContent(69, ": ");
        builder.CloseElement();
        builder.OpenElement(70, "span");
        builder.AddAttribute(71, "class", gainLossClass);
        builder.AddContent(72, gainLoss);
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(73, "<div class=\"h-px bg-gray-200 my-3\"></div>");

        builder.OpenElement(74, "div");
        builder.OpenComponent<ReportSummaryDetailsMenu>(75);
        builder.AddComponentParameter(76, "TransactionId", capitalGain.LedgerEntryId);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    };

    /// <summary>
    /// Wrapped in a region so one row can call it several times with different outer sequence
    /// numbers. The inner numbering stays fixed at 0 to 6.
    /// </summary>
    private static void RenderDateTime(RenderTreeBuilder builder, int sequence, string date, string time)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", "mr-1.5");
        builder.AddContent(2, date);
        builder.CloseElement();
        builder.AddContent(3, " ");
        builder.OpenElement(4, "span");
        builder.AddAttribute(5, "class", "font-regular text-gray-800");
        builder.AddContent(6, time);
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Placeholder row. One skeleton bar is always visible, and the three extra bars appear only
    /// below sm, matching the taller mobile row height of h-60 against h-10. Reusing sequence
    /// numbers 7 to 9 in the loop is allowed, because a loop emits the same code position each
    /// time.
    /// </summary>
    private static void RenderPlaceholder(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "td");
        // A colspan of "100%" lets the single placeholder cell span the whole row.
        builder.AddAttribute(1, "colspan", "100%");
        builder.AddAttribute(2, "class", "h-60 sm:h-10");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "px-6 flex flex-col justify-center space-y-3");

        builder.OpenComponent<Skeleton>(5);
        builder.AddComponentParameter(6, "Height", "h-4.5");
        builder.CloseComponent();

        for (var i = 0; i < 3; i++)
        {
            builder.OpenComponent<Skeleton>(7);
            builder.AddComponentParameter(8, "Height", "h-4.5");
            builder.AddComponentParameter(9, "Class", "sm:hidden");
            builder.CloseComponent();
        }

        builder.CloseElement();
        builder.CloseElement();
    }
}

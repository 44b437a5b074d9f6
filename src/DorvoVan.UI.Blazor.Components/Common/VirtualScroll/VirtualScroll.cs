/*
 * Virtualizes a long paged list: only the pages in VisiblePageNumbers are drawn, and pixel-sized
 * spacers stand in for pages outside them and for rows hidden within them. A JS object created on
 * first render measures the DOM and calls the JSInvokable handlers. Those handlers recompute
 * visible pages from page and row heights, shift height between spacers and request data through a
 * debounced OnLoadPages. Heights come from a standard row height per viewport and mode, replaced
 * per page in _nonstandardPageNumberPxHeights for expanded rows and group headers.
 * SetParametersAsync compares incoming values to set flags that OnParametersSetAsync turns into a
 * Reset for a new query or display mode.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Helpers;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Models;
using DorvoVan.UI.Common.Services.JSRuntime;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace DorvoVan.UI.Blazor.Components.Common.VirtualScroll;

/// <summary>
/// T is the row item type; it is used as a dictionary key when row positions are cached, so its
/// equality decides which items share a cached position. TU is the filter type, and
/// SetParametersAsync compares incoming filters with Equals to spot a new query. DisposeAsync
/// releases the JS object and the .NET reference handed to it.
/// </summary>
public class VirtualScroll<T, TU> : ComponentBase, IAsyncDisposable
{
    [Inject]
    public required IJSRuntimeService JsRuntime { get; set; }

    [Inject]
    public required ILogger<VirtualScroll<T, TU>> Logger { get; set; }

    [Parameter]
    public RenderFragment<T>? Row { get; set; }

    /// <summary>
    /// Shown as placeholder rows while the first page loads or nothing is found. Once the first
    /// page is measured, OnAfterRenderAsync replaces it with the number of standard rows that fit
    /// in the scroll box. A value set here lasts only until then, or until the parent passes it
    /// again.
    /// </summary>
    [Parameter]
    public int PlaceholderCount { get; set; } = 5;

    [Parameter]
    public RenderFragment? Placeholder { get; set; }

    [Parameter]
    public RenderFragment? Header { get; set; }

    [Parameter]
    public RenderFragment? NoItemsWarning { get; set; }

    /// <summary>
    /// Holds the rows of the pages listed in PageNumbersInMemory, in that order, PageSize rows per
    /// page. BuildRenderTree finds a row at rowIndex plus the page's position in
    /// PageNumbersInMemory times PageSize. A null value from the parent is ignored unless a new
    /// query is loading.
    /// </summary>
    [Parameter]
    public IReadOnlyList<T>? Items { get; set; }

    /// <summary>
    /// When true, each rendered row records its page and row index in _rowPositions, which
    /// GetRowPosition reads.
    /// </summary>
    [Parameter]
    public bool CacheRowPositions { get; set; }

    [Parameter]
    public VirtualScrollDisplayMode DisplayMode { get; set; }

    [Parameter]
    public bool Debug { get; set; }

    /// <summary>
    /// Drives TotalPageCount, the row count of the last page and therefore every spacer height. A
    /// change after the first page has loaded resizes the bottom spacer through SilentRerender when
    /// the count exceeds PageSize.
    /// </summary>
    [Parameter]
    public int TotalCount { get; set; }

    [Parameter]
    public bool PagesLoading { get; set; }

    /// <summary>
    /// Receives the page numbers that should now be loaded. It is raised by LoadPages, which runs
    /// debounced after page changes and during Reset.
    /// </summary>
    [Parameter]
    public EventCallback<int[]> OnLoadPages { get; set; }

    /// <summary>
    /// Rows per page and a divisor in TotalPageCount, ScrollTo and CalculateGroupHeaderPageHeight,
    /// so it is expected to be positive.
    /// </summary>
    [Parameter]
    public int PageSize { get; set; }

    /// <summary>
    /// Passed to the JS object only when it is created on first render, as is ScrollThrottle. Later
    /// values are stored but not sent again.
    /// </summary>
    [Parameter]
    public int BufferPxHeight { get; set; }

    /// <summary>
    /// When true, ScrollToListTop raises OnScrollToListTop instead of scrolling the container to 0.
    /// </summary>
    [Parameter]
    public bool OverrideScrollToListTop { get; set; }

    [Parameter]
    public EventCallback OnScrollToListTop { get; set; }

    [Parameter]
    public EventCallback OnFirstPageRenderCompleted { get; set; }

    [Parameter]
    public EventCallback OnResetCompleted { get; set; }

    [Parameter]
    public EventCallback<DomMeasurements> OnScroll { get; set; }

    /// <summary>
    /// Each header's AppearsBeforeRowIndex is a zero-based row index over the whole result.
    /// CalculateGroupHeaderPageHeight turns it into a page and row and adds the header height to
    /// that page. Read only when DisplayMode is Grouped.
    /// </summary>
    [Parameter]
    public ISet<ListGroupHeader> GroupHeaders { get; set; } = ImmutableHashSet<ListGroupHeader>.Empty;

    [Parameter]
    public TU? Filters { get; set; }

    [Parameter]
    public int ScrollThrottle { get; set; } = 5;

    /// <summary>
    /// Delay, in milliseconds, before the debounced LoadPages call made after a page change in
    /// HandleNextPage or HandlePreviousPage.
    /// </summary>
    [Parameter]
    public int LoadPagesDebounceInterval { get; set; } = 300;

    [Parameter]
    public SortDirection SortDirection { get; set; }

    /// <summary>
    /// Page numbers whose rows are in Items, in Items order. A visible page not in it is drawn with
    /// placeholders sized to its stored row heights.
    /// </summary>
    [Parameter]
    public int[] PageNumbersInMemory { get; set; } = [1];

    /// <summary>
    /// Forces the loading state: rows render as placeholders, and the scroll handlers return early
    /// while it is true.
    /// </summary>
    [Parameter]
    public bool LoadingDisplayOverride { get; set; }

    private const string GroupHeaderClasses = "box-border px-6 py-2 flex items-center border-b bg-white border-gray-200 font-medium text-lg";

    /// <summary>
    /// ShouldRender returns this. Reset clears it while it rebuilds spacers and visible pages, and
    /// sets it again before requesting a render.
    /// </summary>
    private bool _shouldRender = true;
    /// <summary>
    /// Last known DOM measurements. The scroll handlers overwrite parts of it through a with copy,
    /// and GetDomMeasurements replaces it. It is also the value OnScroll subscribers receive.
    /// </summary>
    private DomMeasurements _domMeasurements = new();
    /// <summary>
    /// True until the JS object exists and the window size and row height have been read. Meanwhile
    /// it keeps FirstPageLoading true until the first page has loaded, and it blocks the first-page
    /// measurement.
    /// </summary>
    private bool _doingSetup = true;
    /// <summary>
    /// Set once a parameter pass ends with data loaded. Before that, a filter or sort change is not
    /// treated as a new query, and the first data arrival gets spacer setup instead of a Reset.
    /// </summary>
    private bool _initHasRun;
    /// <summary>
    /// Set by SetParametersAsync when DisplayMode changes; OnParametersSetAsync consumes and clears
    /// it.
    /// </summary>
    private bool _modeChanged;
    /// <summary>
    /// True for the whole of Reset. Meanwhile OnParametersSetAsync skips mode handling and
    /// LoadingAnimationVisible stays true.
    /// </summary>
    private bool _isResetting;

    /// <summary>
    /// When a new query begins execution _newQueryIsLoading will be set to true
    /// by a component which triggers the loading of the virtual scroll component.
    /// We use this to ignore events which are from other mode, e.g. OnScroll events.
    /// Once this is set to new query loaded is set to false.
    ///
    /// This is also set to true by the virtual scroll itself. It treats a first
    /// late arriving page load as a new query. Therefore _newQueryIsLoading
    /// will be set to true and the virtual scroll will be rebuilt for that
    /// page and any others which arrive late,
    /// i.e. all pages after the first arrived. Unimportant events will be
    /// reasoned out as events for other modes and ignored accordingly.
    /// </summary>
    private bool _newQueryIsLoading;

    /// <summary>
    /// When another page load is caused by a scroll event the virtual
    /// scroll will try to determine which page or pages will be
    /// visible after the upcoming render. It treats this
    /// page load as a new query and sets _newQueryIsLoading to
    /// true. It will set it to false once it has completed a reset.
    /// The reset will be triggered via time based debounce. This
    /// backing field is used to prevent triggering a debounce.
    /// </summary>
    private bool _additionalPageInQueryIsLoading;

    /// <summary>
    /// Set when new query has been loaded. This is used in the OnParametersSetAsync
    /// function to call reset.
    /// </summary>
    private bool _newQueryLoaded;

    /// <summary>
    /// Set while the reset for a newly loaded query is in progress. Prevents
    /// OnParametersSetAsync from starting another reset meanwhile.
    /// </summary>
    private bool _newQueryIsRendering;

    /// <summary>
    /// Stores the debounce instance for scroll events.
    /// </summary>
    private Debounce _debounceEventInstance = new Debounce();

    /// <summary>
    /// Stores the debounce instance for scroll loadPages event callback.
    /// </summary>
    private Debounce _debounceEventCallbackInstance = new Debounce();

    /// <summary>
    /// Used to determine the initial page height.
    /// </summary>
    private int _windowWidth;

    /// <summary>
    /// Used to determine the initial page height.
    /// </summary>
    private int _windowHeight;

    /// <summary>
    /// Stores the viewport size category of the current window width.
    /// </summary>
    private ViewportSize _viewportSize;

    /// <summary>
    /// Stores how tall a row with standard height is in px.
    /// </summary>
    private int _standardRowPxHeight = 53;

    /// <summary>
    /// Stores how tall a group header is in px.
    /// </summary>
    private int _groupHeaderPxHeight = 48;

    /// <summary>
    /// Stores which page(s) are visible in the viewport.
    /// </summary>
    private int[] _visiblePageNumbers = [1];

    /// <summary>
    /// Stores if the first page has been loaded.
    /// </summary>
    private bool _firstPageHasLoaded;

    /// <summary>
    /// Stores whether the virtual scroll has taken measurements for the first page.
    /// </summary>
    private bool _firstPageMeasurementsTaken;

    /// <summary>
    /// Stores the id of the virtual scroll component.
    /// </summary>
    private Guid _virtualScrollId = Guid.NewGuid();

    /// <summary>
    /// Stores whether the virtual scroll has completed rendering the first page. Used to fire the OnFirstPageRenderCompleted callback.
    /// </summary>
    private bool _firstPageRenderCompleted;

    /// <summary>
    /// Stores the set of rows in that are hidden from rendering due to scroll direction.
    /// </summary>
    private HashSet<(int, int)> _hiddenRows = [];

    /// <summary>
    /// Stores the set of group headers in that are hidden from rendering due to scroll direction.
    /// </summary>
    private HashSet<(int, int)> _hiddenGroupHeaders = [];

    /// <summary>
    /// Stores the height and metadata of pages whose height differs from the standard height.
    /// </summary>
    private Dictionary<int, PageMetadata> _nonstandardPageNumberPxHeights = [];

    /// <summary>
    /// Stores reference to the instance of the C# object used as container component reference when interop with JS.
    /// </summary>
    private DotNetObjectReference<VirtualScroll<T, TU>>? _containerComponentRef;

    /// <summary>
    /// Stores reference to the javascript object that represents virtual scroll's dom interface.
    /// </summary>
    private IJSObjectReference? _instance;

    /// <summary>
    /// Used to track scroll actions.
    /// </summary>
    private Guid _latestScrollId;

    /// <summary>
    /// Maps each rendered item to its page and row when CacheRowPositions is set. It is replaced
    /// with an empty map while a new query is loading.
    /// </summary>
    private Dictionary<T, RowPosition> _rowPositions = new();
    /// <summary>
    /// Progress of the latest ScrollTo request. It is Initiated when requested and Rendered once
    /// the target row is drawn with ScrollTo set. It is Reached when the scroll top comes within 10
    /// px of the target, and Completed after it moves away again or a row is expanded.
    /// </summary>
    private ScrollToPosition _scrollToPosition = new();

    // Template dom element references
    private ElementReference _topSpacerRef;
    private ElementReference _bottomSpacerRef;
    /// <summary>
    /// Captured during render and handed to the JS object on first render as the element it works
    /// on.
    /// </summary>
    private ElementReference _containerRef;

    // Template dom element heights
    private int _bottomSpacerPxHeight;
    /// <summary>
    /// The top and bottom spacers stand in for whole pages before and after VisiblePageNumbers. The
    /// two unrendered-row spacers stand in for rows inside visible pages that UpdateVisibleRows has
    /// hidden, so the list keeps its full scroll height.
    /// </summary>
    private int _topSpacerPxHeight;
    private int _topUnrenderedRowSpacerPxHeight;
    private int _bottomUnrenderedRowSpacerPxHeight;

    /// <summary>
    /// Indicates if the component should rerender.
    /// </summary>
    /// <returns> whether shouldRender is true or false </returns>
    protected override bool ShouldRender()
    {
        return _shouldRender;
    }

    /// <summary>
    /// Runs after SetParametersAsync has copied the values and set its flags, and mode handling
    /// waits while a Reset is running. Before the first data arrives, the first load only sizes the
    /// bottom spacer; after that, a mode change resets the list to the top. A newly arrived query
    /// result is then turned into a Reset that sizes pages from the window height and clears the
    /// loading state.
    /// </summary>
    protected override async Task OnParametersSetAsync() {
        Logger.LogDebug($"virtual scroll {nameof(OnParametersSetAsync)} DataLoading is: {DataLoading}. {_modeChanged} is: {_modeChanged}");
        Logger.LogDebug($"virtual scroll {nameof(OnParametersSetAsync)} PagesLoading is: {PagesLoading}. Items is null: {Items == null}");

        if (!_isResetting)
        {
            // True either on a mode change or on the first pass that brings data (not loading,
            // Items set) before _initHasRun; the mode decides which branch runs.
            if (
                (_modeChanged || (!_initHasRun && !PagesLoading && Items != null))
                && DisplayMode == VirtualScrollDisplayMode.Grouped
            )
            {
                // After the first data pass this is a real mode change, so page heights, visible
                // pages and spacers are rebuilt and the list scrolls to the top.
                if (_initHasRun)
                {
                    Logger.LogDebug($"The virtual scroll will be reset to grouped mode. Mode changed: {_modeChanged}, pages loading: {PagesLoading}.");
                    await Reset(VirtualScrollDisplayMode.Grouped, scrollToListTop: true);
                }
                else
                {
                    Logger.LogDebug("virtual scroll will do initial spacer setup");
                    // Group header heights must be in _nonstandardPageNumberPxHeights before the
                    // spacer sums page heights, or pages with headers would be counted at standard
                    // height.
                    CalculateGroupHeaderPageHeight(GroupHeaders);
                    // The spacer covers every page after the last visible one. With TotalCount
                    // 120, PageSize 50, a 53 px row and visible [1], that is page 2 (50 × 53 =
                    // 2650) plus page 3 (20 × 53 = 1060), so 3710 px.
                    ResetBottomSpacer(_visiblePageNumbers.Length == 0
                        ? 0
                        : _visiblePageNumbers.Last() + 1);
                }
            }
            else if (
                (_modeChanged || (!_initHasRun && !PagesLoading && Items != null))
                && DisplayMode == VirtualScrollDisplayMode.List
            )
            {
                if (_initHasRun)
                {
                    Logger.LogDebug($"The virtual scroll will be reset to list mode. Mode changed: {_modeChanged}, pages loading: {PagesLoading}.");
                    await Reset(VirtualScrollDisplayMode.List, scrollToListTop: true);
                }
                else
                {
                    Logger.LogDebug("virtual scroll will do initial spacer setup");
                    // List mode has no group headers, so any stored page heights are dropped and
                    // every page below is sized from the standard row height.
                    _nonstandardPageNumberPxHeights = [];
                    ResetBottomSpacer(_visiblePageNumbers.Length == 0
                        ? 0
                        : _visiblePageNumbers.Last() + 1);
                }
            }

            _modeChanged = false;
        }

        // A new query's result has arrived, so rendering is paused and _newQueryIsRendering stops
        // SetParametersAsync and later passes from starting a second reset. Reset is called
        // without loading, since the data is already here, with scroll to top. Its newQueryLoaded
        // argument makes it size from the window height and clear _newQueryIsLoading.
        if (_newQueryLoaded && !_newQueryIsRendering) {
            _shouldRender = false;
            _newQueryIsRendering = true;
            await Reset(DisplayMode, false, true, true);
            _newQueryIsRendering = false;
            // Cleared only after Reset returns. While it is still set and _newQueryIsLoading is
            // false, OnAfterRenderAsync re-measures the DOM.
            _newQueryLoaded = false;
        }

        // Marked after the branches above, so the pass that first brings data gets the initial
        // spacer setup rather than a Reset.
        if (!PagesLoading && Items != null) {
            _initHasRun = true;
        }

        await base.OnParametersSetAsync();
    }

    /// <summary>
    /// Reads every parameter itself with TryGetValue, then calls the base with an empty
    /// ParameterView so the base lifecycle runs without overwriting anything. A parameter absent
    /// from the view keeps its old value. Paired parameters (Filters with SortDirection,
    /// PagesLoading with Items, DisplayMode with GroupHeaders) apply only when both are present. A
    /// new [Parameter] is never set unless it is added here.
    /// </summary>
    public override async Task SetParametersAsync(ParameterView parameters) {
        Logger.LogDebug("virtual scroll is setting parameters.");

        bool silentRerender = false;

        // Filters and SortDirection are read as a pair; a change to either, after the first data
        // pass, starts a new query.
        if (parameters.TryGetValue<TU?>(nameof(Filters), out var incomingFilters)
            && parameters.TryGetValue<SortDirection>(
                    nameof(SortDirection),
                    out var incomingSortDirection
               )
        )
        {
            Logger.LogDebug($"virtual scroll incoming filters and sort direction is: {incomingFilters?.ToString()} and {incomingSortDirection.ToString()}");

            // By operator precedence the last group reads as (both non-null and not Equals) or
            // sort changed. So null to value, value to null, unequal filters or a different
            // SortDirection all count; two nulls with the same sort do not.
            if (
                (incomingFilters == null && Filters != null)
                    || (incomingFilters != null && Filters == null)
                    || (
                        incomingFilters != null
                        && !incomingFilters.Equals(Filters)
                        || incomingSortDirection != SortDirection
                    )
            )
            {
                // Before the first data pass the values are only stored.
                if (_initHasRun) {
                    Logger.LogDebug("The filters of this virtual scroll have changed.");
                    // From here the loading animation shows and the scroll handlers return early.
                    // The next finished Items then set _newQueryLoaded.
                    _newQueryIsLoading = true;
                }
            }

            Filters = incomingFilters;
            SortDirection = incomingSortDirection;
        }

        if (parameters.TryGetValue<int>(nameof(PageSize), out var incomingPageSize)
            && incomingPageSize != PageSize
        ) {
            Logger.LogDebug($"virtual scroll incoming page size is: {incomingPageSize}");

            PageSize = incomingPageSize;
        }

        if (parameters.TryGetValue<int>(nameof(TotalCount), out var incomingTotalCount)
            && incomingTotalCount != TotalCount
        ) {
            Logger.LogDebug($"virtual scroll incoming total count is: {incomingTotalCount}");

            TotalCount = incomingTotalCount;

            // Once the first page is in, a count spanning more than one page needs the bottom
            // spacer recomputed after the lifecycle pass. With PageSize 50, a new count of 40
            // needs none, but 120 does.
            if (!FirstPageLoading && TotalCount > PageSize) {
                silentRerender = true;
            }
        }

        // PagesLoading and Items are read together. With the flags, they decide whether this
        // update starts a new query, delivers one, or just adds pages.
        if (parameters.TryGetValue<bool>(
               nameof(PagesLoading),
               out var incomingPagesLoading
           )
            && parameters.TryGetValue<IReadOnlyList<T>>(
                   nameof(Items),
                   out var incomingItems
               )
        ) {
            Logger.LogDebug($"virtual scroll incoming pages loading and items is: {incomingPagesLoading} and {incomingItems?.Count}");
            Logger.LogDebug($"virtual scroll is about to set items and pages loading. _newQueryIsLoading is: {_newQueryIsLoading}.");

            // A load that starts with no items after the first page was shown and measured is a
            // new query. The exception is a load requested by LoadPages, which sets
            // _additionalPageInQueryIsLoading.
            if (
                incomingPagesLoading
                && incomingItems == null
                && _firstPageHasLoaded
                && _firstPageMeasurementsTaken
                && !_additionalPageInQueryIsLoading
            ) {
                _newQueryIsLoading = true;
            }

            // Finished data while a new query is flagged is its result; OnParametersSetAsync turns
            // _newQueryLoaded into a Reset. It is not set while that reset is running.
            if (
                _newQueryIsLoading
                && !_newQueryIsRendering
                && !incomingPagesLoading
                && incomingItems != null
            ) {
                Logger.LogDebug("virtual scroll has received a new query result.");
                _newQueryLoaded = true;
            }

            if (!incomingPagesLoading && incomingItems != null && !_firstPageHasLoaded) {
                Logger.LogDebug("virtual scroll is setting _firstPageHasLoaded to true.");
                _firstPageHasLoaded = true;
            }

            PagesLoading = incomingPagesLoading;

            // A null Items is kept out during ordinary page loads, so rows already shown stay
            // drawn. During a new query it is applied, and the list falls back to placeholders.
            if (incomingItems != null || _newQueryIsLoading) {
                Items = incomingItems;
            }

            // Cached row positions and the scroll target refer to the previous result, so both are
            // reset while a new query is flagged. This repeats on each pass until the flag clears.
            if (_newQueryIsLoading) {
                _rowPositions = new();
                _scrollToPosition = new();
            }

            // The pages LoadPages asked for have arrived, so a later load can again be recognised
            // as a new query.
            if (_additionalPageInQueryIsLoading && !incomingPagesLoading && incomingItems != null) {
                _additionalPageInQueryIsLoading = false;
            }

            if (_newQueryLoaded) {
                Logger.LogDebug($"virtual scroll has received the results of the new query. Items is now: {Items?.Count}. PagesLoading is now: {PagesLoading}.");
            }
        }

        if (parameters.TryGetValue<int[]>(
               nameof(PageNumbersInMemory),
               out var incomingPageNumbersInMemory
           )
        ) {
            Logger.LogDebug($"virtual scroll incoming page numbers in memory is: {string.Join(", ", incomingPageNumbersInMemory)}");

            PageNumbersInMemory = incomingPageNumbersInMemory;
        }

        // DisplayMode and GroupHeaders are read as a pair, and GroupHeaders is replaced whenever
        // both are present. A changed mode sets _modeChanged for OnParametersSetAsync.
        if (parameters.TryGetValue<VirtualScrollDisplayMode>(
                nameof(DisplayMode),
                out var incomingMode
           )
            && parameters.TryGetValue<ISet<ListGroupHeader>>(
                   nameof(GroupHeaders),
                   out var incomingHeaders
               )
        ) {
            GroupHeaders = incomingHeaders;

            if (DisplayMode != incomingMode) {
                Logger.LogDebug("The display mode of this virtual scroll has changed.");
                _modeChanged = true;
            }

            DisplayMode = incomingMode;
        }

        // The remaining parameters are copied whenever present and set no flags.
        if (parameters.TryGetValue<int>(
               nameof(PlaceholderCount),
               out var incomingPlaceholderCount
           )
        ) {
            PlaceholderCount = incomingPlaceholderCount;
        }

        if (parameters.TryGetValue<bool>(
                nameof(OverrideScrollToListTop),
                out var incomingOverrideScrollToListTop
            )
        ) {
            OverrideScrollToListTop = incomingOverrideScrollToListTop;
        }

        if (parameters.TryGetValue<EventCallback>(
               nameof(OnScrollToListTop),
               out var incomingOnScrollToListTop
           )
        ) {
            OnScrollToListTop = incomingOnScrollToListTop;
        }

        if (parameters.TryGetValue<EventCallback<DomMeasurements>>(
               nameof(OnScroll),
               out var incomingOnScroll
           )
        ) {
            OnScroll = incomingOnScroll;
        }

        if (parameters.TryGetValue<EventCallback>(
               nameof(OnFirstPageRenderCompleted),
               out var incomingOnFirstPageRenderCompleted
           )
        ) {
            OnFirstPageRenderCompleted = incomingOnFirstPageRenderCompleted;
        }

        if (parameters.TryGetValue<EventCallback>(
               nameof(OnResetCompleted),
               out var incomingOnResetCompleted
           )
        ) {
            OnResetCompleted = incomingOnResetCompleted;
        }

        if (parameters.TryGetValue<int>(nameof(ScrollThrottle), out var incomingScrollThrottle)) {
            ScrollThrottle = incomingScrollThrottle;
        }

        if (parameters.TryGetValue<int>(
               nameof(LoadPagesDebounceInterval),
               out var incomingLoadPagesDebounceInterval
           )
        ) {
            LoadPagesDebounceInterval = incomingLoadPagesDebounceInterval;
        }

        if (parameters.TryGetValue<EventCallback<int[]>>(
               nameof(OnLoadPages),
               out var incomingOnLoadPages
           )
        ) {
            OnLoadPages = incomingOnLoadPages;
        }

        if (parameters.TryGetValue<int>(nameof(BufferPxHeight), out var incomingBufferPxHeight)) {
            BufferPxHeight = incomingBufferPxHeight;
        }

        if (parameters.TryGetValue<bool>(nameof(Debug), out var incomingDebug)) {
            Debug = incomingDebug;
        }

        if (parameters.TryGetValue<bool>(
               nameof(CacheRowPositions),
               out var incomingCacheRowPositions
           )
        ) {
            CacheRowPositions = incomingCacheRowPositions;
        }

        if (parameters.TryGetValue<RenderFragment<T>>(nameof(Row), out var incomingRow)) {
            Row = incomingRow;
        }

        if (parameters.TryGetValue<RenderFragment>(nameof(Placeholder), out var incomingPlaceholder)) {
            Placeholder = incomingPlaceholder;
        }

        if (parameters.TryGetValue<RenderFragment>(nameof(Header), out var incomingHeader)) {
            Header = incomingHeader;
        }

        if (parameters.TryGetValue<RenderFragment>(
                nameof(NoItemsWarning),
                out var incomingNoItemsWarning
           )
        ) {
            NoItemsWarning = incomingNoItemsWarning;
        }

        if (parameters.TryGetValue<bool>(
               nameof(LoadingDisplayOverride),
               out var incomingLoadingDisplayOverride
           )
        ) {
            LoadingDisplayOverride = incomingLoadingDisplayOverride;
        }

        // An empty view makes the base run OnParametersSetAsync and request a render without
        // reassigning the properties set above.
        await base.SetParametersAsync(ParameterView.Empty);

        if (silentRerender) {
            // Runs after the lifecycle pass, so the bottom spacer is summed with the new
            // TotalCount and whatever pages that pass left visible.
            await SilentRerender();
        }
    }

    /// <summary>
    /// On first render this creates a DotNetObjectReference so JS can call the JSInvokable
    /// handlers, and creates the JS object with retries; a failed result throws JSException. The
    /// window size then fixes the viewport category and standard row height, _doingSetup ends and a
    /// render is requested. On each render with data, the first page or a reloaded query is
    /// measured to size the placeholders, and OnFirstPageRenderCompleted is raised once.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender) {
        if (firstRender) {
            Logger.LogDebug("the virtual scroll is rendering for the first time.");

            _containerComponentRef = DotNetObjectReference.Create(this);
            var result = await JsRuntime.InvokeAsyncWithRetry<IJSObjectReference>(
                "initializeTransactionsList",
                4,
                1000,
                CancellationToken.None,
                _containerComponentRef,
                _containerRef,
                BufferPxHeight,
                ScrollThrottle
            );

            // Item1 is the JS object and Item2 whether the call succeeded.
            _instance = result.Item1;

            if (!result.Item2 || _instance == null) {
                throw new JSException("Failed to initialize transactions list.");
            }

            _windowWidth = await _instance.InvokeAsync<int>("getWindowWidth");
            _windowHeight = await _instance.InvokeAsync<int>("getWindowHeight");
            _viewportSize = GetViewportSize(_windowWidth);
            _standardRowPxHeight = GetStandardRowPxHeight(_viewportSize, DisplayMode);

            _doingSetup = false;

            await InvokeAsync(StateHasChanged);
        }

        try {
            if (
                !PagesLoading
                && Items != null
                && Items.Any()
                && !_doingSetup
            ) {
                // Measures once for the first page. It measures again after a new query's result,
                // while _newQueryLoaded is still set and Reset has cleared _newQueryIsLoading (&&
                // binds tighter than ||).
                if (
                    !_firstPageMeasurementsTaken
                    || _newQueryLoaded && !_newQueryIsLoading
                ) {
                    Logger.LogDebug("virtual scroll is doing first page measurements.");

                    // Set before the await, so an after-render pass that runs while the
                    // measurement is pending does not start another.
                    _firstPageMeasurementsTaken = true;
                    await GetDomMeasurements();

                    // Placeholders become the number of standard rows that fit in the box after
                    // header, footer and 20 px. An 800 px box with 100 px of header and footer and
                    // 53 px rows gives (800 − 100 − 20) / 53 = 12 by integer division. A box
                    // height of 0 keeps the current count.
                    PlaceholderCount =
                        _domMeasurements.ScrollBoxHeight == 0 ? PlaceholderCount
                        : (
                              _domMeasurements.ScrollBoxHeight
                              - _domMeasurements.ScrollBoxHeaderFooterHeight
                              - 20
                          ) / _standardRowPxHeight;
                }

                // Raised once, since _firstPageRenderCompleted is never cleared in this class.
                if (!_firstPageRenderCompleted && _firstPageHasLoaded) {
                    Logger.LogDebug("virtual scroll first page rendering has been completed.");

                    _firstPageRenderCompleted = true;
                    await OnFirstPageRenderCompleted.InvokeAsync();
                }
            }
        }
        catch (InvalidOperationException ex)
        {
            // Only InvalidOperationException is caught; it is logged and the render cycle carries
            // on, while other exceptions propagate.
            Logger.LogError(
                ex,
                "An error was encountered and hidden while attempting to get the height of the scroll box DOM element."
            );
        }

        await base.OnAfterRenderAsync(firstRender);
    }

    /// <summary>
    /// A failing JS dispose call is only logged, and the JS reference is disposed in finally either
    /// way. The .NET reference is released last, so JS can no longer call the handlers.
    /// </summary>
    public async ValueTask DisposeAsync() {
        if (_instance is not null) {
            try
            {
                await _instance.InvokeVoidAsync("dispose");
            }
            catch (Exception e)
            {
                Logger.LogWarning(e, nameof(DisposeAsync));
            }
            finally
            {
                await _instance.DisposeAsync();
            }
        }

        _containerComponentRef?.Dispose();

        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// True while pages load or before any Items arrive.
    /// </summary>
    private bool DataLoading => PagesLoading || Items is null;

    /// <summary>
    /// Rounded-up page count: 120 rows with PageSize 50 gives ceil(2.4) = 3, and TotalCount 0 gives
    /// 0.
    /// </summary>
    private int TotalPageCount => (int)Math.Ceiling((double)TotalCount / PageSize);

    /// <summary>
    /// True only before the first page has arrived, while data is absent or the JS setup is still
    /// running. Once _firstPageHasLoaded is set it stays false.
    /// </summary>
    private bool FirstPageLoading => (DataLoading || _doingSetup) && !_firstPageHasLoaded;

    /// <summary>
    /// Covers every reason to show loading. Besides choosing placeholders, it makes the three
    /// scroll handlers return before touching spacers or pages.
    /// </summary>
    private bool LoadingAnimationVisible =>
        LoadingDisplayOverride
        || _newQueryIsLoading
        || FirstPageLoading
        || _isResetting
        || _newQueryIsRendering;

    private bool NoItemsFound => Items == null || !Items.Any();

    private bool NoItemsDataLoading => NoItemsFound && LoadingAnimationVisible;

    /// <summary>
    /// The setter turns an empty list, or one starting at 0, into [1]. Otherwise non-positive
    /// numbers are dropped, so [-1, 1, 2] gives [1, 2], though an all-negative list such as [-2,
    /// -1] ends empty.
    /// </summary>
    private int[] VisiblePageNumbers {
        get => _visiblePageNumbers;
        set =>
            _visiblePageNumbers =
                value.Length == 0 || value[0] == 0 ? [1]
                : value.Where(page => page > 0).ToArray();
    }

    /// <summary>
    /// While loading with one page or none visible, the whole list shows placeholders. With more
    /// pages, the spacers stay and only the rows become placeholders.
    /// </summary>
    private bool VisiblePageLoading =>
        LoadingAnimationVisible && VisiblePageNumbers.Length <= 1;

    /// <summary>
    /// JS calls this with the bottom spacer's offset, stored as BottomSpacerOffset, and the current
    /// heights. A negative offset means content past the rendered pages is in view: whole pages
    /// fitting in it move to the top spacer and following pages fill the box. Otherwise visible
    /// pages still in view are kept and later pages fill the empty space. Both paths shift heights
    /// between spacers, re-hide rows, render and debounce a page load.
    /// </summary>
    [JSInvokable]
    public void HandleNextPage(
        int offset,
        int scrollBoxHeight,
        int visibleHeaderHeight,
        int visibleFooterHeight,
        int topHiddenRowsHeight,
        int bottomHiddenRowsHeight,
        int visibleRowsHeight,
        ExpandedRowMetadata[]? expandedRows
    ) {
        Logger.LogDebug("virtual scroll is handling next page.");

        // Recorded expanded-row heights are first corrected from the DOM, so the page heights used
        // below match what is drawn.
        if (expandedRows is not null && expandedRows.Length > 0) {
            ReconcileExpandedRows(expandedRows);
        }

        // Each call stores a fresh id, and the later checks drop the update if _latestScrollId has
        // since been replaced by another handler call.
        var id = _latestScrollId = Guid.NewGuid();

        if (LoadingAnimationVisible) {
            Logger.LogDebug("virtual scroll started to handle a next page but it was ignored because there is a new query loading.");
            return;
        }

        // Measurements are stored only when not loading, and before the empty check below.
        _domMeasurements = _domMeasurements with {
            BottomSpacerOffset = offset,
            VisibleHeaderHeight = visibleHeaderHeight,
            VisibleFooterHeight = visibleFooterHeight,
            TopHiddenRowsHeight = topHiddenRowsHeight,
            BottomHiddenRowsHeight = bottomHiddenRowsHeight,
            VisibleRowsHeight = visibleRowsHeight,
        };

        if (!VisiblePageNumbers.Any()) {
            Logger.LogDebug("virtual scroll started to handle a next page but it was ignored because visible page number contains no data.");
            return;
        }

        if (offset < 0) {
            //scroll direction is down
            var pxHeightNowVisible = offset * -1;

            // With a negative offset, −offset px beyond the rendered pages is in view, and pages
            // after the last visible one that fit completely in it are clipped. With PageSize 50
            // and 53 px rows a page is 2650 px. For offset −6000 with page 1 visible, pages 2 and
            // 3 fit (5300 px) and page 4 would not, giving (2, 5300).
            var clippedPagesReturn = HowManyPagesFitHere(
                VisiblePageNumbers.Last() + 1,
                pxHeightNowVisible,
                false,
                true
            );

            var clippedPageCount = clippedPagesReturn.Item1;
            var clippedPageHeight = clippedPagesReturn.Item2;

            // we still want the visible content to fit perfectly so we adjust
            // the requested pxHeight of newly visible pages by the clippedPage height
            var adjustedTargetHeight =
                pxHeightNowVisible - clippedPageHeight + scrollBoxHeight - visibleFooterHeight;

            var pagesThatWillBeVisibleCount = HowManyPagesFitHere(
               VisiblePageNumbers.Last() + 1 + clippedPageCount,
               adjustedTargetHeight,
               false,
               false
            )
               .Item1;

            // Starts right after the clipped pages; in the example this is [4].
            var newVisiblePages = Enumerable
               .Range(
                    VisiblePageNumbers.Last() + clippedPageCount + 1,
                    pagesThatWillBeVisibleCount
                )
               .Where(page => page > 0)
               .ToArray();

            // The old visible pages and the clipped ones move into the top spacer, 2650 + 5300 =
            // 7950 px in the example. The clipped pages plus the new visible ones leave the bottom
            // spacer (5300 + 2650).
            var topSpaceBeingAdded =
                clippedPageHeight
                + WhatIsTheirCombinedHeight(VisiblePageNumbers);

            var bottomSpaceBeingRemoved =
                clippedPageHeight
                + WhatIsTheirCombinedHeight(newVisiblePages);

            if (id != _latestScrollId) {
                return;
            }

            _topSpacerPxHeight += topSpaceBeingAdded;
            _bottomSpacerPxHeight -= bottomSpaceBeingRemoved;
            VisiblePageNumbers = newVisiblePages;

            // The row-level hidden heights shift by the same amounts, so UpdateVisibleRows hides
            // rows of the new pages against the new spacer sizes.
            UpdateVisibleRows(
                topHiddenRowsHeight - topSpaceBeingAdded,
                bottomHiddenRowsHeight + bottomSpaceBeingRemoved,
                visibleRowsHeight,
                id
            );
        }
        else {
            //scroll direction is up
            var emptySpaceNowVisible = scrollBoxHeight - offset - visibleFooterHeight;
            Logger.LogDebug($"virtual scroll next page emptyVisibleSpace is: {emptySpaceNowVisible}");

            // Otherwise offset minus header is the height of visible pages still in view, and box
            // minus offset minus footer is empty space below them. Counting back from the last
            // visible page, pages are kept until that height is covered, the last one counted even
            // if partly in view. With visible [3, 4] of 2650 px each and a 1000 px offset, only
            // page 4 is kept.
            var previouslyVisibleSpace = offset - visibleHeaderHeight;
            Logger.LogDebug($"virtual scroll next page nonEmptyVisibleSpace is: {previouslyVisibleSpace}");

            var currentPagesThatStillFitReturn = HowManyPagesFitHere(
                VisiblePageNumbers.Last(),
                previouslyVisibleSpace,
                true,
                false
            );

            var currentPagesThatStillFit = currentPagesThatStillFitReturn.Item1;
            var currentPagesPxHeight = currentPagesThatStillFitReturn.Item2;
            Logger.LogDebug($"virtual scroll next page currentPagesThatStillFit: {currentPagesThatStillFit},{currentPagesPxHeight}");

            // TakeLast keeps the pages nearest the end, the ones still in view; in the example
            // this is [4].
            var orderedPagesThatStillFit = VisiblePageNumbers.TakeLast(currentPagesThatStillFit).ToArray();

            // Pages after the last visible one fill the empty space. A zero or negative space,
            // such as 800 − 1000 = −200 in the example, adds none.
            var pagesThatWillFitReturn = HowManyPagesFitHere(
                VisiblePageNumbers.Last() + 1,
                emptySpaceNowVisible,
                false,
                false
            );

            var newPagesThatFitCount = pagesThatWillFitReturn.Item1;
            var numberOfPxOfLastPage = pagesThatWillFitReturn.Item2;

            // New pages continue from the last visible page, which is also the last page kept
            // whenever any are kept.
            var newVisiblePages = Enumerable
               .Range(VisiblePageNumbers.Last() + 1, newPagesThatFitCount)
               .ToArray();

            // Pages dropped from the front move into the top spacer: 5300 − 2650 = 2650 px in the
            // example.
            var topSpaceBeingAdded =
                WhatIsTheirCombinedHeight(VisiblePageNumbers) - currentPagesPxHeight;
            Logger.LogDebug($"virtual scroll next page topSpaceBeingAdded: {topSpaceBeingAdded}");

            // Item2 of the fit is the height of the newly visible pages, taken from the bottom
            // spacer.
            var bottomSpaceBeingRemoved =
                numberOfPxOfLastPage;
            Logger.LogDebug($"virtual scroll next page bottomSpaceBeingRemoved: {bottomSpaceBeingRemoved}");

            if (id != _latestScrollId) {
                Logger.LogDebug("virtual scroll next page this is not the latest and will be skipped");
                return;
            }

            _topSpacerPxHeight += topSpaceBeingAdded;
            _bottomSpacerPxHeight -= bottomSpaceBeingRemoved;
            VisiblePageNumbers = orderedPagesThatStillFit.Concat(newVisiblePages).ToArray();
            Logger.LogDebug($"virtual scroll next page visiblePageNumbers: {string.Join(",", VisiblePageNumbers)}");

            UpdateVisibleRows(
                topHiddenRowsHeight - topSpaceBeingAdded,
                bottomHiddenRowsHeight + bottomSpaceBeingRemoved,
                visibleRowsHeight,
                id
            );
        }

        // Queues a render on the dispatcher without waiting, then hands LoadPages with the new
        // visible pages to the debouncer with LoadPagesDebounceInterval.
        if (id != _latestScrollId) {
            return;
        }

        _ = InvokeAsync(StateHasChanged);

        DebounceEvent<int[]>(
            LoadPages,
            TimeSpan.FromMilliseconds(LoadPagesDebounceInterval)
        )(VisiblePageNumbers);
    }

    /// <summary>
    /// Mirrors HandleNextPage for the top spacer, whose offset JS passes in. A negative offset
    /// means pages before the first visible one are in view: those fitting completely move into the
    /// bottom spacer and earlier pages fill the box. Otherwise visible pages from the front are
    /// kept and earlier pages fill the empty space above them.
    /// </summary>
    [JSInvokable]
    public void HandlePreviousPage(
        int offset,
        int scrollBoxHeight,
        int visibleHeaderHeight,
        int visibleFooterHeight,
        int topHiddenRowsHeight,
        int bottomHiddenRowsHeight,
        int visibleRowsHeight,
        ExpandedRowMetadata[]? expandedRows
    ) {
        Logger.LogDebug("virtual scroll is handling previous page.");

        if (expandedRows is not null && expandedRows.Length > 0) {
            ReconcileExpandedRows(expandedRows);
        }

        var id = _latestScrollId = Guid.NewGuid();

        if (LoadingAnimationVisible) {
            return;
        }

        _domMeasurements = _domMeasurements with {
            TopSpacerOffset = offset,
            VisibleHeaderHeight = visibleHeaderHeight,
            VisibleFooterHeight = visibleFooterHeight,
            TopHiddenRowsHeight = topHiddenRowsHeight,
            BottomHiddenRowsHeight = bottomHiddenRowsHeight,
            VisibleRowsHeight = visibleRowsHeight,
        };

        if (!VisiblePageNumbers.Any()) {
            Logger.LogDebug("virtual scroll started to handle a previous page but it was ignored because visible page number contains no data.");
            return;
        }

        if (offset < 0) {
            //scroll direction is down
            var pxHeightNowVisible = offset * -1;

            // Counts back from the page before the first visible one. With page 10 first, 2650 px
            // pages and offset −6000, pages 9 and 8 are clipped (5300 px).
            var clippedPagesReturn = HowManyPagesFitHere(
                VisiblePageNumbers.First() - 1,
                pxHeightNowVisible,
                true,
                true
            );

            var clippedPageCount = clippedPagesReturn.Item1;
            var clippedPageHeight = clippedPagesReturn.Item2;

            // we still want the visible content to fit perfectly so we adjust
            // the requested pxHeight of newly visible pages by the clippedPage height
            var adjustedTargetHeight =
                pxHeightNowVisible - clippedPageHeight + scrollBoxHeight - visibleHeaderHeight;

            // The rest, 6000 − 5300 + 800 minus the header, fits one page counting back from page
            // 7. So the range starts at 10 − 2 − 1 = 7 and the new visible pages are [7]; pages
            // below 1 are dropped.
            var pagesThatWillBeVisibleCount = HowManyPagesFitHere(
               VisiblePageNumbers.First() - 1 - clippedPageCount,
               adjustedTargetHeight,
               true,
               false
               )
               .Item1;

            var newVisiblePages = Enumerable
               .Range(
                    VisiblePageNumbers.First() - clippedPageCount - pagesThatWillBeVisibleCount,
                    pagesThatWillBeVisibleCount
                )
               .Where(page => page > 0)
               .ToArray();

            if (id != _latestScrollId) {
                return;
            }

            // The new pages and the clipped pages come out of the top spacer, 2650 + 5300 in the
            // example. The old visible pages plus the clipped ones go into the bottom spacer.
            var topSpaceBeingRemoved =
                WhatIsTheirCombinedHeight(newVisiblePages)
                + clippedPageHeight;

            _topSpacerPxHeight -= topSpaceBeingRemoved;

            var bottomSpaceBeingAdded =
                WhatIsTheirCombinedHeight(VisiblePageNumbers)
                + clippedPageHeight;

            _bottomSpacerPxHeight += bottomSpaceBeingAdded;

            VisiblePageNumbers = newVisiblePages;

            UpdateVisibleRows(
                topHiddenRowsHeight + topSpaceBeingRemoved,
                bottomHiddenRowsHeight - bottomSpaceBeingAdded,
                visibleRowsHeight,
                id
            );
        }
        else {
            //scroll direction is up
            var emptyVisibleSpace = scrollBoxHeight - offset - visibleHeaderHeight;

            // Here offset minus footer is the height of visible pages still in view, and box minus
            // offset minus header is the empty space above them. Pages are kept from the front,
            // counting forward from the first visible page until that height is covered.
            var previouslyVisibleSpace = offset - visibleFooterHeight;

            var pagesNowVisibleReturn = HowManyPagesFitHere(
                VisiblePageNumbers.First(),
                previouslyVisibleSpace,
                false,
                false
            );

            var pagesNowVisible = VisiblePageNumbers.Take(pagesNowVisibleReturn.Item1).ToArray();

            // Pages before the first visible one are counted back to fill the empty space. Item2
            // is their height, which leaves the top spacer.
            var pagesNewlyVisibleReturn = HowManyPagesFitHere(
                VisiblePageNumbers.First() - 1,
                emptyVisibleSpace,
                true,
                false
            );

            var newPagesCount = pagesNewlyVisibleReturn.Item1;

            // if the space available to be filled with the expanded previous pages count is larger than the
            // newly visible pages height then the extra space will be filled with any top clipped page
            var numberOfPxOfClippedPage = pagesNewlyVisibleReturn.Item2;

            // New pages end just before the first visible page, so pages stay contiguous and in
            // ascending order.
            var newVisiblePages = Enumerable
               .Range(VisiblePageNumbers.First() - newPagesCount, newPagesCount)
               .ToArray();

            if (id != _latestScrollId) {
                return;
            }

            _topSpacerPxHeight -= numberOfPxOfClippedPage;

            // Visible pages beyond those kept move into the bottom spacer.
            var bottomSpaceBeingAdded =
                WhatIsTheirCombinedHeight(VisiblePageNumbers)
                - pagesNowVisibleReturn.Item2;

            _bottomSpacerPxHeight += bottomSpaceBeingAdded;

            VisiblePageNumbers = newVisiblePages.Concat(pagesNowVisible).ToArray();

            UpdateVisibleRows(
                topHiddenRowsHeight + numberOfPxOfClippedPage,
                bottomHiddenRowsHeight - bottomSpaceBeingAdded,
                visibleRowsHeight,
                id
            );
        }

        if (id != _latestScrollId) {
            return;
        }

        _ = InvokeAsync(StateHasChanged);

        DebounceEvent<int[]>(
            LoadPages,
            TimeSpan.FromMilliseconds(LoadPagesDebounceInterval)
        )(VisiblePageNumbers);
    }

    /// <summary>
    /// JS calls this with new hidden and visible row heights, the bottom spacer offset and the
    /// scroll top, and only the hidden rows and their spacers are recomputed. The scroll-to
    /// progress is then checked against the new scroll top. A render is queued and OnScroll
    /// receives the measurements, neither awaited.
    /// </summary>
    [JSInvokable]
    public void HandleRowVisibilityChange(
        int topHiddenRowsHeight,
        int bottomHiddenRowsHeight,
        int visibleRowsHeight,
        int bottomSpacerOffset,
        int scrollTop,
        ExpandedRowMetadata[]? expandedRows
    ) {
        Logger.LogDebug("virtual scroll is handling row change.");

        if (expandedRows is not null && expandedRows.Length > 0) {
            ReconcileExpandedRows(expandedRows);
        }

        var id = _latestScrollId = Guid.NewGuid();

        if (LoadingAnimationVisible) {
            return;
        }

        _domMeasurements = _domMeasurements with {
            TopHiddenRowsHeight = topHiddenRowsHeight,
            BottomHiddenRowsHeight = bottomHiddenRowsHeight,
            VisibleRowsHeight = visibleRowsHeight,
            BottomSpacerOffset = bottomSpacerOffset,
            ScrollTop = scrollTop,
        };

        if (!VisiblePageNumbers.Any()) {
            Logger.LogDebug("virtual scroll started to handle a row visibility change but it was ignored because visible page number contains no data.");
            return;
        }

        UpdateVisibleRows(
            topHiddenRowsHeight,
            bottomHiddenRowsHeight,
            visibleRowsHeight,
            id
        );

        if (id != _latestScrollId) {
            return;
        }

        CompleteScrollTo();

        _ = InvokeAsync(StateHasChanged);

        OnScroll.InvokeAsync(_domMeasurements);
    }

    /// <summary>
    /// A resize that changes the viewport category rebuilds the list through Rerender, which also
    /// recomputes the standard row height. Every resize then nudges the scroll by 1 px and renders.
    /// </summary>
    [JSInvokable]
    public async Task HandleWindowResize(int windowWidth, int windowHeight) {
        _windowWidth = windowWidth;
        _windowHeight = windowHeight;

        var updatedViewportSize = GetViewportSize(windowWidth);

        if (updatedViewportSize != _viewportSize) {
            _viewportSize = updatedViewportSize;
            await Rerender();
        }

        await ScrollBy(0, 1);
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Recomputes only the bottom spacer, from the page after the last visible one, keeping the
    /// visible pages and loaded rows. It then nudges the scroll by 1 px and renders.
    /// </summary>
    public async Task SilentRerender() {
        ResetBottomSpacer(
            VisiblePageNumbers.Length == 0 ? 0
            : VisiblePageNumbers.Last() + 1
        );

        await ScrollBy(0, 1);
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Treats the rebuild as a new query: with _newQueryIsLoading set and _newQueryLoaded cleared,
    /// Reset loads the first pages but leaves the loading state on. The state ends when the loaded
    /// Items arrive, SetParametersAsync sets _newQueryLoaded and OnParametersSetAsync runs the
    /// Reset that clears it.
    /// </summary>
    public async Task Rerender() {
        _shouldRender = true;
        _newQueryIsLoading = true;
        _newQueryLoaded = false;
        _modeChanged = false;

        await Reset(
            DisplayMode,
            scrollToListTop: false,
            newQueryLoaded: _newQueryLoaded
        );

        if (!PagesLoading && Items != null) {
            _initHasRun = true;
        }
    }

    /// <summary>
    /// Rebuilds from page 1. It recomputes the standard row height and drops all stored page
    /// heights, so recorded expanded rows are forgotten, re-adding group header heights in Grouped
    /// mode. It shows the pages that cover the target height, sizes the spacers, optionally
    /// requests the pages, clears hidden rows, renders and optionally scrolls to the top.
    /// OnResetCompleted is raised after _isResetting clears.
    /// </summary>
    public async Task Reset(
        VirtualScrollDisplayMode displayMode,
        bool includeLoad = true,
        bool scrollToListTop = true,
        bool newQueryLoaded = false
    ) {
        Logger.LogDebug($"The virtual scroll is being reset. Include load: {includeLoad}.");

        _isResetting = true;
        _shouldRender = false;
        _standardRowPxHeight = GetStandardRowPxHeight(_viewportSize, displayMode);
        _nonstandardPageNumberPxHeights = [];

        if (displayMode == VirtualScrollDisplayMode.Grouped) {
            CalculateGroupHeaderPageHeight(GroupHeaders);
        }

        // For a new query the window height is the target, otherwise the last measured scroll box
        // height. With PageSize 10 and 53 px rows (530 px pages), an 800 px target covers pages 1
        // and 2. A 0 target gives 0 pages, which the VisiblePageNumbers setter turns into [1].
        var pagesThatFitInBoxReturn = HowManyPagesFitHere(
            1,
            newQueryLoaded ? _windowHeight : _domMeasurements.ScrollBoxHeight,
            false,
            false
        );

        ResetBottomSpacer(pagesThatFitInBoxReturn.Item1 + 1);
        _topSpacerPxHeight = 0;
        VisiblePageNumbers = Enumerable.Range(1, pagesThatFitInBoxReturn.Item1).ToArray();

        if (includeLoad) {
            LoadPages(VisiblePageNumbers);
        }

        _hiddenRows = new HashSet<(int, int)>();
        _hiddenGroupHeaders = new HashSet<(int, int)>();
        _topUnrenderedRowSpacerPxHeight = 0;
        _bottomUnrenderedRowSpacerPxHeight = 0;
        _shouldRender = true;

        if (newQueryLoaded) {
            Logger.LogDebug($"virtual scroll will now set _newQueryIsLoading to false. the count for Items is: {Items?.Count}");
            _newQueryIsLoading = false;
        }

        await InvokeAsync(StateHasChanged);

        if (scrollToListTop) {
            await ScrollToListTop();
        }

        _isResetting = false;
        await OnResetCompleted.InvokeAsync();
    }

    /// <summary>
    /// Finds only items rendered while CacheRowPositions was true; for any other item the
    /// dictionary's default is returned.
    /// </summary>
    public RowPosition? GetRowPosition(T item)
    {
        return _rowPositions.GetValueOrDefault(item);
    }

    /// <summary>
    /// Returns null before the JS object exists. Otherwise _domMeasurements becomes a fresh copy of
    /// the listed fields, so a field not listed, such as TopSpacerOffset, takes the value a new
    /// DomMeasurements starts with. The object from JS is returned as is.
    /// </summary>
    public async Task<DomMeasurements?> GetDomMeasurements()
    {
        if (_instance == null)
        {
            return null;
        }

        var measurements = await _instance.InvokeAsync<DomMeasurements>("getAllMeasurements");

        _domMeasurements = new DomMeasurements()
        {
            ScrollBoxHeight = measurements.ScrollBoxHeight,
            ScrollBoxHeaderFooterHeight = measurements.ScrollBoxHeaderFooterHeight,
            ListWrapperTopOffset = measurements.ListWrapperTopOffset,
            BottomSpacerOffset = measurements.BottomSpacerOffset,
            VisibleHeaderHeight = measurements.VisibleHeaderHeight,
            VisibleFooterHeight = measurements.VisibleFooterHeight,
            TopHiddenRowsHeight = measurements.TopHiddenRowsHeight,
            TopSpacerHeight = measurements.TopSpacerHeight,
            BottomHiddenRowsHeight = measurements.BottomHiddenRowsHeight,
            VisibleRowsHeight = measurements.VisibleRowsHeight,
            ScrollBoxScrollHeight = measurements.ScrollBoxScrollHeight,
            ScrollTop = measurements.ScrollTop,
        };

        return measurements;
    }

    /// <summary>
    /// Scrolls by 1 pixel so invokes the next or previous page loads if necessary.
    /// </summary>
    public async Task ScrollBy(int x = 0, int y = 1)
    {
        try
        {
            if (_instance != null)
            {
                await _instance.InvokeVoidAsync("scrollBy", x, y);
            }
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Failed to execute scroll by javascript function.");
        }
    }

    /// <summary>
    /// Takes a zero-based row over the whole result: with PageSize 50, row 123 is on page 123 / 50
    /// + 1 = 3, at row 123 − 100 = 23.
    /// </summary>
    public async Task ScrollTo(int rowNumber)
    {
        int pageNumber = (rowNumber / PageSize);
        int rowIndex = rowNumber - (pageNumber * PageSize);
        await ScrollTo(new RowPosition(pageNumber + 1, rowIndex));
    }

    /// <summary>
    /// Computes a scroll position that puts the row mid-box. y starts at the list wrapper's offset
    /// plus the current scroll top minus half the box. It then adds the height of every row before
    /// the target, using stored heights for expanded rows and group headers on pages that have
    /// them.
    /// </summary>
    public async Task ScrollTo(RowPosition rowPosition)
    {
        var (pageNumber, rowIndex) = rowPosition;

        var domMeasurements = await GetDomMeasurements();

        if (domMeasurements == null)
        {
            return;
        }

        var y = (domMeasurements.ListWrapperTopOffset + domMeasurements.ScrollTop) - (domMeasurements.ScrollBoxHeight / 2);

        Logger.LogDebug($"Virtual scroll will scroll to the specific row number. Page number is: {pageNumber}. Page row number is: {rowIndex}. Total page count is: {TotalPageCount}. Total items count is: {TotalCount}");

        // Pages before the target add PageSize rows each, and the target page adds rowIndex rows.
        // For page 3, row 23, with no stored heights and 53 px rows, that is 123 × 53 = 6519 px.
        // With a 100 px wrapper offset, scroll top 0 and an 800 px box, y = 100 − 400 + 6519 =
        // 6219.
        for (int pageCount = 1; pageCount <= pageNumber; pageCount++)
        {
            var pageHasExpandedRows = _nonstandardPageNumberPxHeights.TryGetValue(
                pageCount,
                out PageMetadata? page
             );

            var countOfRowsToApplyToScrollPosition = pageCount >= pageNumber ? rowIndex : PageSize;

            for (int rowNumberInPage = 0; rowNumberInPage < countOfRowsToApplyToScrollPosition; rowNumberInPage++)
            {
                if (pageHasExpandedRows)
                {
                    bool isExpandedRow = page!.ExpandedRows.TryGetValue(
                        rowNumberInPage,
                        out var height
                    );

                    y += isExpandedRow ? height : _standardRowPxHeight;

                    if (DisplayMode == VirtualScrollDisplayMode.Grouped)
                    {
                        var groupHeaderPresent = page.GroupHeaders.TryGetValue(rowNumberInPage, out var title);
                        y += (groupHeaderPresent) ? _groupHeaderPxHeight : 0;
                    }
                }
                else
                {
                    y += _standardRowPxHeight;
                }
            }
        }

        if (_instance == null)
        {
            return;
        }

        // The target is recorded with ScrollTop set to y minus the scroll top just measured.
        // CompleteScrollTo compares later measured scroll tops with it, and rendering marks it
        // Rendered when the target row is drawn.
        _scrollToPosition = new ScrollToPosition
        {
            Initiated = true,
            ScrollTop = y - _domMeasurements.ScrollTop,
            RowPosition = new RowPosition(pageNumber, rowIndex)
        };

        await InnerScrollTo(y);
    }

    /// <summary>
    /// Advances a scroll-to that is initiated, rendered and not completed. An expanded row
    /// completes it at once. Otherwise a scroll top within 10 px of the target marks it Reached,
    /// and a later one further away completes it.
    /// </summary>
    private void CompleteScrollTo(bool rowExpanded = false)
    {
        if (!_scrollToPosition.Initiated || !_scrollToPosition.Rendered || _scrollToPosition.Completed)
        {
            return;
        }

        if (rowExpanded)
        {
            _scrollToPosition = _scrollToPosition with { Completed = true };
            return;
        }
        var distanceFromFinalPosition = Math.Abs(_scrollToPosition.ScrollTop - _domMeasurements.ScrollTop);
        var bottomScrollBound = _scrollToPosition.ScrollTop + _domMeasurements.ScrollBoxHeight;

        // When the content is too short to scroll that far, the gap to the reachable bottom is
        // subtracted. Target 5000 with an 800 px box gives 5800, and with a 5500 px scroll height
        // the furthest scroll top is 4700. There the distance of 300 becomes |5800 − 5500 − 300| =
        // 0.
        if (_domMeasurements.ScrollBoxScrollHeight < bottomScrollBound)
        {
            distanceFromFinalPosition = Math.Abs(bottomScrollBound - _domMeasurements.ScrollBoxScrollHeight - distanceFromFinalPosition);
        }

        if (distanceFromFinalPosition <= 10)
        {
            _scrollToPosition = _scrollToPosition with { Reached = true };
        }
        else if (_scrollToPosition.Reached)
        {
            _scrollToPosition = _scrollToPosition with { Completed = true };
        }
    }

    /// <summary>
    /// The default y of 0 is what ScrollToListTop uses to return to the top; JS errors are logged,
    /// not rethrown.
    /// </summary>
    private async Task InnerScrollTo(int y = 0)
    {
        try
        {
            if (_instance != null)
            {
                await _instance.InvokeVoidAsync("scrollTo", y);
            }
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Failed to execute scroll to javascript function.");
        }
    }

    /// <summary>
    /// Clips overflow while the loading state is shown.
    /// </summary>
    private string ContainerClasses => LoadingAnimationVisible
        ? "h-full flex flex-col overflow-hidden"
        : "h-full flex flex-col";

    /// <summary>
    /// Hides rows of visible pages that lie wholly inside the hidden heights, counting forward from
    /// the first visible page for the top and backward from the last for the bottom. Their total
    /// heights size the unrendered-row spacers. With 53 px rows and 120 px hidden at the top, rows
    /// 0 and 1 (106 px) are hidden and row 2 is not. Group headers are updated only in Grouped
    /// mode.
    /// </summary>
    private void UpdateVisibleRows(
        int topHiddenRowsHeight,
        int bottomHiddenRowsHeight,
        int visibleRowsHeight,
        Guid id
    ) {
        var hiddenTopPagesReturn = HowManyRowsFitHere(
            VisiblePageNumbers.First(),
            topHiddenRowsHeight,
            true,
            false
        );

        var hiddenBottomPagesReturn = HowManyRowsFitHere(
            VisiblePageNumbers.Last(),
            bottomHiddenRowsHeight,
            true,
            true
        );

        _topUnrenderedRowSpacerPxHeight = hiddenTopPagesReturn.Height;
        _bottomUnrenderedRowSpacerPxHeight = hiddenBottomPagesReturn.Height;

        var rowsHiddenToTheTopFromViewport = hiddenTopPagesReturn.Rows;
        // The top set is reused and extended with the bottom rows.
        rowsHiddenToTheTopFromViewport.UnionWith(hiddenBottomPagesReturn.Rows);
        _hiddenRows = rowsHiddenToTheTopFromViewport;

        if (DisplayMode != VirtualScrollDisplayMode.Grouped) {
            return;
        }

        var groupHeadersToTheTopFromViewport = hiddenTopPagesReturn.HeaderRows;
        groupHeadersToTheTopFromViewport.UnionWith(hiddenBottomPagesReturn.HeaderRows);
        _hiddenGroupHeaders = groupHeadersToTheTopFromViewport;
    }

    /// <summary>
    /// The total height of the targetPageNumber and subsequent page numbers are less than or equal to targetHeight
    /// </summary>
    private HiddenRowsMetadata HowManyRowsFitHere(
        int startingPageNumber,
        int targetHeight,
        bool mustCompletelyFit,
        bool isForListBottom
    ) {
        // Walks rows from startingPageNumber, forward or, for the list bottom, backward, adding
        // row and group header heights until targetHeight is reached. With mustCompletelyFit it
        // stops before the first item that would overshoot, and returns nothing if the target is
        // below one standard row. Without it, the last item may overshoot. Pages beyond
        // TotalPageCount or below 1 are not visited.
        var heightAccumulator = 0;
        var rows = new HashSet<(int, int)>();
        var headerRows = new HashSet<(int, int)>();
        int totalPageCount = TotalPageCount;

        if (mustCompletelyFit && targetHeight < _standardRowPxHeight) {
            return new HiddenRowsMetadata();
        }

        if (!isForListBottom) {
            for (
                var currentPageNumber = startingPageNumber;
                heightAccumulator < targetHeight && currentPageNumber <= totalPageCount;
                currentPageNumber++
            ) {
                var pageHasExpandedRows = _nonstandardPageNumberPxHeights.TryGetValue(
                    currentPageNumber,
                    out PageMetadata? currentPage
                );

                // The last page holds the remainder: TotalCount 120 with PageSize 50 gives 120 −
                // 100 = 20 rows on page 3.
                var numberOfRowsInThisPage = totalPageCount == currentPageNumber
                    ? TotalCount - (currentPageNumber - 1) * PageSize
                    : PageSize;

                var comingUpNotCompletelyFit = false;

                for (int rowNumberInPage = 0; rowNumberInPage < numberOfRowsInThisPage && heightAccumulator < targetHeight; rowNumberInPage++) {
                    if (pageHasExpandedRows)
                    {
                        // Walking down, a group header sits above its row, so it is counted before
                        // the row.
                        var groupHeaderPresent = currentPage!.GroupHeaders.TryGetValue(rowNumberInPage, out var title);

                        if (DisplayMode == VirtualScrollDisplayMode.Grouped && groupHeaderPresent)
                        {
                            if (mustCompletelyFit && heightAccumulator + _groupHeaderPxHeight > targetHeight)
                            {
                                comingUpNotCompletelyFit = true;
                                break;
                            }

                            heightAccumulator += _groupHeaderPxHeight;
                            headerRows.Add((currentPageNumber, rowNumberInPage));
                        }

                        if (currentPage!.ExpandedRows.TryGetValue(
                                rowNumberInPage,
                                out var height
                            ))
                        {
                            if (mustCompletelyFit && heightAccumulator + height > targetHeight) {
                                comingUpNotCompletelyFit = true;
                                break;
                            }

                            heightAccumulator += height;
                            rows.Add((currentPageNumber, rowNumberInPage));
                        }
                        else {
                            if (mustCompletelyFit && heightAccumulator + _standardRowPxHeight > targetHeight) {
                                comingUpNotCompletelyFit = true;
                                break;
                            }

                            heightAccumulator += _standardRowPxHeight;
                            rows.Add((currentPageNumber, rowNumberInPage));
                        }
                    }
                    else {
                        if (mustCompletelyFit && heightAccumulator + _standardRowPxHeight > targetHeight) {
                            comingUpNotCompletelyFit = true;
                            break;
                        }

                        heightAccumulator += _standardRowPxHeight;
                        rows.Add((currentPageNumber, rowNumberInPage));
                    }
                }

                // An item that does not fit ends the outer walk too, so the hidden rows stay
                // contiguous.
                if (comingUpNotCompletelyFit) {
                    break;
                }
            }
        }
        else {
            for (
                var currentPageNumber = startingPageNumber;
                heightAccumulator < targetHeight && currentPageNumber >= 1;
                currentPageNumber--
            ) {
                var pageHasExpandedRows = _nonstandardPageNumberPxHeights.TryGetValue(
                    currentPageNumber,
                    out PageMetadata? currentPage
                );

                int numberOfRowsInThisPage = totalPageCount == currentPageNumber
                    ? TotalCount - (currentPageNumber - 1) * PageSize
                    : PageSize;

                var comingUpNotCompletelyFit = false;

                // Walking up from the last row, each row is counted before the group header above
                // it.
                for (int rowNumberInPage = numberOfRowsInThisPage - 1; rowNumberInPage >= 0 && heightAccumulator < targetHeight; rowNumberInPage--) {
                    if (pageHasExpandedRows) {
                        if (currentPage!.ExpandedRows.TryGetValue(
                                rowNumberInPage,
                                out var height
                            ))
                        {
                            if (mustCompletelyFit && heightAccumulator + height > targetHeight) {
                                comingUpNotCompletelyFit = true;
                                break;
                            }

                            heightAccumulator += height;
                            rows.Add((currentPageNumber, rowNumberInPage));
                        }
                        else {
                            if (mustCompletelyFit && heightAccumulator + _standardRowPxHeight > targetHeight) {
                                comingUpNotCompletelyFit = true;
                                break;
                            }

                            heightAccumulator += _standardRowPxHeight;
                            rows.Add((currentPageNumber, rowNumberInPage));
                        }

                        var groupHeaderPresent = currentPage!.GroupHeaders.TryGetValue(rowNumberInPage, out var title);

                        if (DisplayMode == VirtualScrollDisplayMode.Grouped && groupHeaderPresent) {
                            if (mustCompletelyFit && heightAccumulator + _groupHeaderPxHeight > targetHeight) {
                                comingUpNotCompletelyFit = true;
                                break;
                            }

                            heightAccumulator += _groupHeaderPxHeight;
                            headerRows.Add((currentPageNumber, rowNumberInPage));
                        }
                    }
                    else {
                        if (mustCompletelyFit && heightAccumulator + _standardRowPxHeight > targetHeight) {
                            comingUpNotCompletelyFit = true;
                            break;
                        }

                        heightAccumulator += _standardRowPxHeight;
                        rows.Add((currentPageNumber, rowNumberInPage));
                    }
                }

                if (comingUpNotCompletelyFit) {
                    break;
                }
            }
        }

        return new HiddenRowsMetadata
        {
            Height = heightAccumulator,
            Rows = rows,
            HeaderRows = headerRows
        };
    }

    /// <summary>
    /// The total height of the targetPageNumber and subsequent page numbers are less than or equal to targetHeight
    /// </summary>
    private (int PageCount, int Height) HowManyPagesFitHere(
        int startFromPageNumber,
        int targetHeight,
        bool calculateBackwards,
        bool mustCompletelyFit
    ) {
        // Counts whole pages from startFromPageNumber, forward or backward, summing each stored
        // height or rows × standard row until targetHeight is covered. With mustCompletelyFit a
        // page that would overshoot is not counted; otherwise it is counted and ends the walk.
        // With 2650 px pages a 1500 px target gives (1, 2650), or (0, 0) when it must fit. Forward
        // walks stop after TotalPageCount; backward walks have no lower page bound.
        var pagesFitCounter = 0;
        var heightAccumulator = 0;
        var pageNumber = startFromPageNumber;
        var pxHeightOfAPage = PageSize * _standardRowPxHeight;

        // A target of 0, or one below a standard-height page when it must fit, returns (0, 0). A
        // negative target does too, because the loop never starts.
        if (targetHeight < pxHeightOfAPage && mustCompletelyFit || targetHeight == 0) {
            return (pagesFitCounter, heightAccumulator);
        }

        while (calculateBackwards ? heightAccumulator < targetHeight : heightAccumulator < targetHeight && pageNumber <= TotalPageCount) {
            var pageHasExpandedRows = _nonstandardPageNumberPxHeights.TryGetValue(
                pageNumber,
                out PageMetadata? page
            );

            var numberOfRowsInThisPage = TotalPageCount == pageNumber
                ? TotalCount - (pageNumber - 1) * PageSize
                : PageSize;

            var pxHeight = pageHasExpandedRows ? page!.PxHeight : numberOfRowsInThisPage * _standardRowPxHeight;

            if (pxHeight + heightAccumulator > targetHeight) {
                if (mustCompletelyFit) {
                    break;
                }

                heightAccumulator += pxHeight;
            }
            else {
                heightAccumulator += pxHeight;
            }

            pagesFitCounter++;

            if (calculateBackwards) {
                pageNumber--;
            }
            else {
                pageNumber++;
            }
        }

        return (pagesFitCounter, heightAccumulator);
    }

    /// <summary>
    /// Calculate the combined height of the pages that are present in the input array.
    /// </summary>
    private int WhatIsTheirCombinedHeight(int[] pageNumbers) {
        // Pages beyond TotalPageCount add nothing. With TotalCount 120, PageSize 50 and 53 px
        // rows, [1, 2, 3] gives 2650 + 2650 + 1060 = 6360.
        var heightAccumulator = 0;
        var totalPageCount = TotalPageCount;

        foreach (var pageNum in pageNumbers) {
            if (pageNum > totalPageCount) {
                continue;
            }

            var pageHasExpandedRows = _nonstandardPageNumberPxHeights.TryGetValue(
                pageNum,
                out PageMetadata? page
            );

            var numberOfRowsInThisPage = totalPageCount == pageNum
                ? TotalCount - (pageNum - 1) * PageSize
                : PageSize;

            if (pageHasExpandedRows) {
                heightAccumulator += page!.PxHeight;
            }
            else {
                heightAccumulator += numberOfRowsInThisPage * _standardRowPxHeight;
            }
        }

        return heightAccumulator;
    }

    /// <summary>
    /// Turns each header's global row index into a page and row and adds one header height to that
    /// page. A page with no entry gets one at full standard height plus the header. With PageSize
    /// 50, index 123 lands on page (123 + 50) / 50 = 3, row 23; index 50 on page 2, row 0; index 49
    /// on page 1, row 49. A second header for the same row is ignored.
    /// </summary>
    private void CalculateGroupHeaderPageHeight(ISet<ListGroupHeader> groupHeaders)
    {
        foreach (var groupHeader in groupHeaders)
        {
            var pageNumber = (groupHeader.AppearsBeforeRowIndex + PageSize) / PageSize;

            var pageExists = _nonstandardPageNumberPxHeights.TryGetValue(
                pageNumber,
                out var page
            );

            var rowIndex = groupHeader.AppearsBeforeRowIndex + 1 > PageSize
                ? groupHeader.AppearsBeforeRowIndex - ((pageNumber - 1) * PageSize)
                : groupHeader.AppearsBeforeRowIndex;

            if (pageExists)
            {
                var groupHeaderAlreadyPresent = page!.GroupHeaders.TryGetValue(rowIndex, out var title);

                if (!groupHeaderAlreadyPresent)
                {
                    page.PxHeight += _groupHeaderPxHeight;
                    page.GroupHeaders.Add(rowIndex, groupHeader.Title);
                }
            }
            else
            {
                var numberOfRowsInThisPage = TotalPageCount == pageNumber
                    ? TotalCount - (pageNumber - 1) * PageSize
                    : PageSize;

                _nonstandardPageNumberPxHeights.Add(
                    pageNumber,
                    new PageMetadata
                    {
                        PxHeight =
                            (numberOfRowsInThisPage * _standardRowPxHeight)
                            + _groupHeaderPxHeight,
                        GroupHeaders = new Dictionary<int, string>
                        {
                            { rowIndex, groupHeader.Title },
                        },
                    }
                );
            }
        }
    }

    /// <summary>
    /// Sums pages from TotalPageCount down to startingPageNumber, using stored heights where
    /// present, the remainder rows for the last page, and full pages otherwise. A start past the
    /// last page gives 0.
    /// </summary>
    private void ResetBottomSpacer(int startingPageNumber)
    {
        Logger.LogDebug($"virtual scroll will reset bottom spacer. starting page number is: {startingPageNumber}. total page count is: {TotalPageCount}. total count is: {TotalCount}");

        int pxHeightOfTotalCount = 0;

        for (var pageNum = TotalPageCount; pageNum >= startingPageNumber; pageNum--)
        {
            var pageHasExpandedRows = _nonstandardPageNumberPxHeights.TryGetValue(
                pageNum,
                out PageMetadata? page
            );

            if (pageHasExpandedRows)
            {
                pxHeightOfTotalCount += page!.PxHeight;
            } else if (pageNum == TotalPageCount)
            {
                var numberOfRowsInThisPage = TotalCount - (TotalPageCount - 1) * PageSize;
                pxHeightOfTotalCount += _standardRowPxHeight * numberOfRowsInThisPage;
            } else
            {
                pxHeightOfTotalCount += (_standardRowPxHeight * PageSize);
            }
        }

        _bottomSpacerPxHeight = pxHeightOfTotalCount;
    }

    /// <summary>
    /// Updates the stored height of a row's page when the row expands or collapses. Expanding
    /// measures the row through JS only when it is rendered, on a visible page and not hidden; a 0
    /// height changes nothing. Collapsing recomputes the page height from its remaining expanded
    /// rows, then nudges the scroll by 1 px.
    /// </summary>
    private async Task HandleRowExpandedToggled(ExpandedToggledEventArgs args)
    {
        if (_instance == null)
        {
            return;
        }

        Logger.LogDebug("virtual scroll row expand is being handled");

        if (args.Expanded)
        {
            var rowPxHeight = VisiblePageNumbers.Contains(args.PageNumber)
                && !_hiddenRows.Contains((args.PageNumber, args.RowIndex))
                ? await _instance.InvokeAsync<int>("getRowHeight", args.RowRef)
                : 0;

            if (rowPxHeight == 0)
            {
                return;
            }

            var pageHasBeenExpanded = _nonstandardPageNumberPxHeights.TryGetValue(
                args.PageNumber,
                out PageMetadata? page
            );

            var numberOfRowsInThisPage = TotalPageCount == args.PageNumber
                ? TotalCount - (args.PageNumber - 1) * PageSize
                : PageSize;

            var totalHeightOfPageIfExpandedRowHeightIsSubtracted = (pageHasBeenExpanded
                ? numberOfRowsInThisPage - page!.ExpandedRows.Count - 1
                : numberOfRowsInThisPage - 1) * _standardRowPxHeight;

            var heightOfGroupHeaders = pageHasBeenExpanded
                && DisplayMode == VirtualScrollDisplayMode.Grouped
                ? page!.GroupHeaders.Count * _groupHeaderPxHeight
                : 0;

            // A page without a stored entry becomes its other rows at standard height plus the
            // measured row: 49 × 53 + 200 = 2797 px for a 200 px row on a 50-row page. A page with
            // an entry grows by the measured height minus one standard row.
            var newPageHeight = pageHasBeenExpanded
                ? page!.PxHeight + rowPxHeight - _standardRowPxHeight
                : totalHeightOfPageIfExpandedRowHeightIsSubtracted + rowPxHeight + heightOfGroupHeaders;

            var expandedRows = pageHasBeenExpanded ? page!.ExpandedRows : [];

            if (!expandedRows.TryAdd(
                    args.RowIndex,
                    rowPxHeight
                ))
            {
                expandedRows[args.RowIndex] = rowPxHeight;
            }

            var newPageDetails = new PageMetadata()
            {
                ExpandedRows = expandedRows,
                PxHeight = newPageHeight,
                GroupHeaders = pageHasBeenExpanded ? page!.GroupHeaders : []
            };

            if (pageHasBeenExpanded)
            {
                _nonstandardPageNumberPxHeights.Remove(args.PageNumber);
            }

            if (!_nonstandardPageNumberPxHeights.TryAdd(
                    args.PageNumber,
                    newPageDetails
                ))
            {
                _nonstandardPageNumberPxHeights[args.PageNumber] = newPageDetails;
            }

            // Expanding a row completes any scroll-to that has been initiated and rendered.
            CompleteScrollTo(args.Expanded);
        }
        else
        {
            var pageHasBeenExpanded = _nonstandardPageNumberPxHeights.TryGetValue(
                args.PageNumber,
                out PageMetadata? page
            );

            if (pageHasBeenExpanded && page!.ExpandedRows.Count > 0)
            {
                var expandedRows = page.ExpandedRows;

                expandedRows.Remove(args.RowIndex);

                var combinedHeightOfExpandedRows = expandedRows.Values.Sum();

                // Rows not in the expanded set count at standard height. A 50-row page with one
                // other row still expanded at 200 px becomes 200 + 49 × 53 = 2797 px, plus headers
                // in Grouped mode.
                var combinedHeightOfStandardRows = ((TotalPageCount == args.PageNumber
                    ? TotalCount - (args.PageNumber - 1) * PageSize
                    : PageSize) - expandedRows.Count) * _standardRowPxHeight;

                var heightOfGroupHeaders = pageHasBeenExpanded
                    && DisplayMode == VirtualScrollDisplayMode.Grouped
                    ? page.GroupHeaders.Count * _groupHeaderPxHeight
                    : 0;

                var newPageSize = combinedHeightOfExpandedRows
                    + combinedHeightOfStandardRows
                    + heightOfGroupHeaders;

                var newPageDetails = new PageMetadata()
                {
                    PxHeight = newPageSize,
                    ExpandedRows = expandedRows,
                    GroupHeaders = page.GroupHeaders,
                };

                _nonstandardPageNumberPxHeights.Remove(args.PageNumber);
                _nonstandardPageNumberPxHeights.Add(
                    args.PageNumber,
                    newPageDetails
                );

                await ScrollBy(0, 1);
            }
        }
    }

    /// <summary>
    /// Brings stored heights of rows already recorded as expanded to the heights JS measured,
    /// editing the stored PageMetadata in place. A recorded 200 px row now measured at 260 px adds
    /// 60 to its page. Rows not recorded as expanded are left alone.
    /// </summary>
    private void ReconcileExpandedRows(ExpandedRowMetadata[] rowsFromDom)
    {
        var newPageDetails = new PageMetadata();
        var pageHasBeenExpanded = false;

        foreach (var entry in rowsFromDom)
        {
            if (entry.Page != 0)
            {
                // page is set to 0 if the content query has not provided a page number. In that case there must be one growing page with multiple expanded rows
                pageHasBeenExpanded = _nonstandardPageNumberPxHeights.TryGetValue(
                    entry.Page,
                    out newPageDetails!
                );
            }

            var height = 0;
            var rowIsExpanded = pageHasBeenExpanded
                && newPageDetails.ExpandedRows.TryGetValue(
                    entry.Row,
                    out height
                );

            if (rowIsExpanded && entry.Height != height)
            {
                newPageDetails.PxHeight += (entry.Height - height);
                newPageDetails.ExpandedRows[entry.Row] = entry.Height;
            }
        }
    }

    private async Task ScrollToListTop()
    {
        if (OverrideScrollToListTop)
        {
            await OnScrollToListTop.InvokeAsync();
        }
        else
        {
            await InnerScrollTo();
        }
    }

    /// <summary>
    /// Marks the load as part of the current query, so SetParametersAsync does not take the loading
    /// update for a new query. It then raises OnLoadPages and OnScroll without awaiting. The pages
    /// sent are VisiblePageNumbers as it stands when this runs.
    /// </summary>
    private void LoadPages(int[] pageNumbers)
    {
        // Prevent start of reset debounce.
        _additionalPageInQueryIsLoading = true;

        // Load the data for the current visible pages.
        OnLoadPages.InvokeAsync(VisiblePageNumbers);

        // Inform subscribers of current scroll position.
        OnScroll.InvokeAsync(_domMeasurements);
    }

    /// <summary>
    /// Widths above 1024 are Desktop, 769 to 1024 Tablet, and 768 or less Mobile.
    /// </summary>
    private static ViewportSize GetViewportSize(int windowWidth) {
        return windowWidth switch {
            > 1024 => ViewportSize.Desktop,
            > 768 => ViewportSize.Tablet,
            _ => ViewportSize.Mobile,
        };
    }

    /// <summary>
    /// Desktop and Tablet use 53 px rows in List mode and 75 in Grouped mode. Mobile uses 70 for
    /// both, and any other case 53.
    /// </summary>
    private static int GetStandardRowPxHeight(
        ViewportSize viewportSize,
        VirtualScrollDisplayMode displayMode
    ) {
        return viewportSize switch {
            ViewportSize.Desktop => displayMode switch {
                VirtualScrollDisplayMode.List => 53,
                VirtualScrollDisplayMode.Grouped => 75,
                _ => 53,
            },
            ViewportSize.Tablet => displayMode switch {
                VirtualScrollDisplayMode.List => 53,
                VirtualScrollDisplayMode.Grouped => 75,
                _ => 53,
            },
            ViewportSize.Mobile => displayMode switch {
                VirtualScrollDisplayMode.List => 70,
                VirtualScrollDisplayMode.Grouped => 70,
                _ => 53,
            },
            _ => 53,
        };
    }

    /// <summary>
    /// The inner action, run by the wrapper that _debounceEventInstance builds, dispatches the call
    /// through InvokeAsync without awaiting it.
    /// </summary>
    private Action<TValue> DebounceEvent<TValue>(
        Action<TValue> action,
        TimeSpan interval
    ) {
        return _debounceEventInstance.MakeDebouncedAction<TValue>(
            arg => {
                _ = InvokeAsync(() => action.Invoke(arg));
            },
            interval
        );
    }

    /// <summary>
    /// Layout is an optional debug panel, the Header on desktop, then a container. The container
    /// holds placeholders, or NoItemsWarning, or the full list: top spacer, top row spacer, the
    /// rows of each visible page, bottom row spacer and bottom spacer.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Debug)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "bg-yellow-500 fixed top-0 left-0 p-3 z-40");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "font-bold text-lg");
            builder.AddContent(4, "Visible Page Numbers: ");
            builder.AddContent(5, string.Join(",", VisiblePageNumbers));
            builder.CloseElement();

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "font-bold text-lg");
            builder.AddContent(9, "Total Transaction Count: ");
            builder.AddContent(10, TotalCount);
            builder.CloseElement();

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "font-bold text-lg");
            builder.AddContent(14, "Page Size: ");
            builder.AddContent(15, PageSize);
            builder.CloseElement();

            builder.OpenElement(17, "div");
            builder.OpenComponent<Button>(18);
            builder.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ScrollToListTop));
            builder.AddAttribute(20, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(21, "Jump to page 1")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "font-bold text-lg");
            builder.AddContent(25, "Window Width: ");
            builder.AddContent(26, _windowWidth);
            builder.CloseElement();

            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "font-bold text-lg");
            builder.AddContent(30, "Viewport Size: ");
            builder.AddContent(31, _viewportSize.ToString());
            builder.CloseElement();

            builder.OpenElement(33, "div");
            builder.OpenComponent<Button>(34);
            // Turning debug off lasts until the parent next passes Debug.
            builder.AddComponentParameter(35, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { Debug = false; }));
            builder.AddAttribute(36, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(37, "Turn off debug")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(39, "div");
            builder.AddMarkupContent(40, "<span>Hidden rows: </span>");

            foreach (var hiddenRow in _hiddenRows)
            {
                builder.OpenElement(41, "span");
                builder.AddContent(42, $"({hiddenRow.Item1},{hiddenRow.Item2}),");
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        // A placeholder row whose height is cascaded as PlaceholderHeight, fixed to the standard
        // row height.
        RenderFragment placeholderFragment = childBuilder =>
        {
            childBuilder.OpenComponent<CascadingValue<int>>(43);
            childBuilder.AddComponentParameter(44, "Name", "PlaceholderHeight");
            childBuilder.AddComponentParameter(45, "IsFixed", true);
            childBuilder.AddComponentParameter(46, "Value", _standardRowPxHeight);
            childBuilder.AddComponentParameter(47, "ChildContent", (RenderFragment)(placeholderBuilder => placeholderBuilder.AddContent(48, Placeholder)));
            childBuilder.CloseComponent();
        };

        // The header shows only on desktop, and only while loading or when there are items.
        if (_viewportSize == ViewportSize.Desktop && (LoadingAnimationVisible || !NoItemsFound))
        {
            builder.AddContent(49, Header);
        }

        builder.OpenElement(50, "div");
        builder.AddAttribute(51, "class", ContainerClasses);
        builder.AddAttribute(52, "id", $"virtual-scroll-{_virtualScrollId}");
        builder.AddElementReferenceCapture(53, value => _containerRef = value);

        // While the first page loads, or while loading with nothing to show or with at most one
        // page visible, PlaceholderCount placeholders replace the whole list.
        if (FirstPageLoading || NoItemsDataLoading || VisiblePageLoading)
        {
            for (var placeholderNumber = 1; placeholderNumber <= PlaceholderCount; placeholderNumber++)
            {
                builder.AddContent(54, placeholderFragment);
            }
        }
        else if (NoItemsFound)
        {
            builder.AddContent(55, NoItemsWarning);
        }
        else
        {
            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "class", "top-spacer bg-gray-50");
            builder.AddAttribute(58, "style", $"height: {_topSpacerPxHeight}px;");
            builder.AddElementReferenceCapture(59, value => _topSpacerRef = value);
            builder.CloseElement();

            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "bg-gray-50");
            builder.AddAttribute(62, "style", $"height: {_topUnrenderedRowSpacerPxHeight}px;");
            builder.CloseElement();

            foreach (var pageNumber in VisiblePageNumbers)
            {
                Logger.LogDebug($"virtual scroll render page number {pageNumber}");

                var pageIsInMemory = PageNumbersInMemory.Contains(pageNumber);

                var numberOfRowsInThisPage = TotalPageCount == pageNumber
                    ? TotalCount - (pageNumber - 1) * PageSize
                    : PageSize;

                Logger.LogDebug($"virtual scroll render rows in page count {numberOfRowsInThisPage}");

                if (pageIsInMemory)
                {
                    // Items are laid out in PageNumbersInMemory order. With [4, 5] in memory and
                    // PageSize 50, row 3 of page 5 is Items[3 + 1 × 50] = Items[53].
                    var pageIndexInMemory = Array.IndexOf(PageNumbersInMemory, pageNumber);

                    var pageHasExpandedRows = _nonstandardPageNumberPxHeights.TryGetValue(
                        pageNumber,
                        out PageMetadata? page
                    );

                    for (var rowIndex = 0; rowIndex < numberOfRowsInThisPage; rowIndex++)
                    {
                        // Group headers render only on pages with a stored entry and only when not
                        // hidden; the key ties each header element to its page and row.
                        if (pageHasExpandedRows
                            && DisplayMode == VirtualScrollDisplayMode.Grouped
                            && page!.GroupHeaders.TryGetValue(rowIndex, out var title)
                            && !_hiddenGroupHeaders.Contains((pageNumber, rowIndex)))
                        {
                            builder.OpenElement(63, "div");
                            builder.AddAttribute(64, "style", $"height: {_groupHeaderPxHeight}px;");
                            builder.AddAttribute(65, "class", GroupHeaderClasses);
                            builder.SetKey($"groupheader-{pageNumber}-{rowIndex}");
                            builder.AddContent(66, title);
                            builder.CloseElement();
                        }

                        if (!_hiddenRows.Contains((pageNumber, rowIndex)))
                        {
                            var itemIndex = rowIndex + pageIndexInMemory * PageSize;
                            var itemIsAvailable = Items != null && Items.Count > itemIndex;

                            // Rows become placeholders while loading, or when Items is shorter
                            // than the computed index.
                            if (LoadingAnimationVisible || !itemIsAvailable)
                            {
                                builder.AddContent(67, placeholderFragment);
                            }
                            else
                            {
                                var item = Items![itemIndex];

                                // The row gets ScrollTo only while a scroll-to is initiated and
                                // not completed and this row is its target.
                                var isScrollTarget = _scrollToPosition.RowPosition.PageNumber == pageNumber
                                    && _scrollToPosition.RowPosition.RowIndex == rowIndex;

                                var scrollTo = _scrollToPosition is { Initiated: true, Completed: false }
                                    && isScrollTarget;

                                var rowParams = new RowParams<T>
                                {
                                    PxHeight = _standardRowPxHeight,
                                    RowIndex = rowIndex,
                                    Item = item,
                                    PageNumber = pageNumber,
                                    DisplayMode = DisplayMode,
                                    OnExpandedToggled = EventCallback.Factory.Create<ExpandedToggledEventArgs>(this, HandleRowExpandedToggled),
                                    ScrollTo = scrollTo,
                                    ViewportSize = _viewportSize,
                                    Debug = Debug
                                };

                                builder.OpenComponent<CascadingValue<RowParams<T>>>(68);
                                builder.AddComponentParameter(69, "Value", rowParams);
                                builder.AddComponentParameter(70, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(71, Row!(item))));
                                builder.CloseComponent();

                                // Drawing the target row marks the scroll-to Rendered, which
                                // CompleteScrollTo needs before it can advance.
                                if (scrollTo)
                                {
                                    _scrollToPosition = _scrollToPosition with { Rendered = true };
                                }

                                if (CacheRowPositions)
                                {
                                    _rowPositions[item] = new RowPosition(pageNumber, rowIndex);
                                }
                            }
                        }
                        else
                        {
                            Logger.LogDebug($"virtual scroll render page {pageNumber} row {rowIndex} will be hidden");
                        }
                    }
                }
                else
                {
                    // Pages not yet in memory draw a placeholder for each row that is not hidden,
                    // sized to the row's expanded height where one is stored. The page therefore
                    // keeps its known height until its data arrives.
                    var pageHasExpandedRows = _nonstandardPageNumberPxHeights.TryGetValue(
                        pageNumber,
                        out PageMetadata? page
                    );

                    for (var rowIndex = 0; rowIndex < numberOfRowsInThisPage; rowIndex++)
                    {
                        if (pageHasExpandedRows
                            && DisplayMode == VirtualScrollDisplayMode.Grouped
                            && page!.GroupHeaders.TryGetValue(rowIndex, out var title)
                            && !_hiddenGroupHeaders.Contains((pageNumber, rowIndex)))
                        {
                            builder.OpenElement(72, "div");
                            builder.AddAttribute(73, "style", $"height: {_groupHeaderPxHeight}px;");
                            builder.AddAttribute(74, "class", GroupHeaderClasses);
                            builder.AddContent(75, title);
                            builder.CloseElement();
                        }

                        if (!_hiddenRows.Contains((pageNumber, rowIndex)))
                        {
                            var rowIsExpanded = pageHasExpandedRows && page!.ExpandedRows.ContainsKey(rowIndex);

                            builder.OpenElement(76, "div");
                            builder.SetKey($"loadingSpacer{pageNumber}-{rowIndex}");
                            builder.OpenComponent<CascadingValue<int>>(77);
                            builder.AddComponentParameter(78, "Name", "PlaceholderHeight");
                            builder.AddComponentParameter(79, "Value", rowIsExpanded ? page!.ExpandedRows[rowIndex] : _standardRowPxHeight);
                            builder.AddComponentParameter(80, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(81, Placeholder)));
                            builder.CloseComponent();
                            builder.CloseElement();
                        }
                        else
                        {
                            Logger.LogDebug($"virtual scroll render page {pageNumber} row {rowIndex} placeholder will be hidden");
                        }
                    }
                }
            }

            // The bottom row spacer and the bottom spacer close the list, mirroring the two at the
            // top.
            builder.OpenElement(82, "div");
            builder.AddAttribute(83, "class", "bg-gray-50");
            builder.AddAttribute(84, "style", $"height: {_bottomUnrenderedRowSpacerPxHeight}px;");
            builder.CloseElement();

            builder.OpenElement(85, "div");
            builder.AddAttribute(86, "class", "bottom-spacer bg-gray-50");
            builder.AddAttribute(87, "style", $"height: {_bottomSpacerPxHeight}px;");
            builder.AddElementReferenceCapture(88, value => _bottomSpacerRef = value);
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}

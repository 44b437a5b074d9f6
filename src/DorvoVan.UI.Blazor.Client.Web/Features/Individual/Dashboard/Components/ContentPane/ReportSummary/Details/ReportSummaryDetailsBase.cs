/*
 * Base for a details pane that shows a virtualized, sortable table of rows of type T for the
 * selected report, and closes itself with an animation. On init it subscribes to report state.
 * Each change either closes the pane when the report is gone, unpaid or not loaded, or, when the
 * selected report id changes, scrolls the table to the top and refreshes its data. Sort state
 * lives in _sortIdentifierDirection, and ActiveSort and SortOrder expose it to derived item
 * providers. On narrow windows, a JS swipe listener calls back into HandleSwipeEnd.
 */
using System.Collections.Immutable;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;

using DorvoVan.Numerics;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Common.PlacementReferenceRoot;
using DorvoVan.UI.Blazor.Components.Common.Table;
using static DorvoVan.UI.Blazor.Components.Common.Table.TableHeaderCell;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Helpers;
using DorvoVan.UI.Blazor.Components.Services.Window;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.CultureInfo;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Report.Abstractions;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;

using Fluxor;

using static DorvoVan.UI.State.Helpers.ReportDisplayHelpers;
using static DorvoVan.UI.Blazor.Components.Common.Attributes;
using static DorvoVan.UI.Common.Constants.Constants.Dates;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary.Details
{
    public abstract class ReportSummaryDetailsBase<T> : StatefulComponent, ISwipeable where T : IReportSummaryDetails
    {
        [Inject]
        public required IJSRuntimeService JSRuntime { get; set; }

        [Inject]
        public required IStateLoader<IndividualState> IndividualState { get; set; }

        [Inject]
        public required IStateLoader<ReportState> ReportState { get; set; }

        [Inject]
        public required IStateLoader<SettingsState> SettingsState { get; set; }

        [Inject]
        public required IState<AssetsState> AssetsState { get; set; }

        [Inject]
        public required IDispatcher Dispatcher { get; set; }

        [Inject]
        public required ReportServiceClient Client { get; set; }

        [Inject]
        public required ICultureInfoProvider CultureInfoProvider { get; set; }

        [Inject]
        public required IWindowService WindowService { get; set; }

        [Inject]
        public required IAdapter<SortDirection, SortOrder> SortDirectionAdapter { get; set; }

        [Parameter]
        public EventCallback<MouseEventArgs> OnCloseClick { get; set; }

        [Parameter]
        public ReportSummaryDetails ReportSummaryDetails { get; set; }

        protected const int ItemSize = 44;

        protected const int OverscanCount = 20;

        /// <summary>
        /// Maps each sort identifier to its direction, where null means that column is not sorted;
        /// after HandleSortChange at most one entry holds a direction.
        /// </summary>
        protected Dictionary<string, SortDirection?> _sortIdentifierDirection = new();

        private IDisposable ReportStateSubscription { get; set; }

        /// <summary>
        /// Null until the placement root has rendered and bound its reference, so swipe
        /// registration depends on it.
        /// </summary>
        protected ElementReference? Wrapper => _placementReferenceRoot?.Ref;

        /// <summary>
        /// Id of the report whose details were last reloaded, used to skip reloads when other
        /// report state changes.
        /// </summary>
        private Guid _selectedReportId;

        /// <summary>
        /// True only while Close waits for its animation; CloseAnimationClass reads it.
        /// </summary>
        private bool _close;

        private DotNetObjectReference<ReportSummaryDetailsBase<T>> _dotNetObjRef;

        protected PlacementReferenceRoot _placementReferenceRoot;

        protected ElementReference? _tableWrapper;

        protected string Title => ReportSummaryDetails?.Name;

        /// <summary>
        /// Formats the summary value in the individual's currency culture; null when there is no
        /// value.
        /// </summary>
        protected string Subtitle => ReportSummaryDetails?.Value is { } value
            ? GetCurrencyString(value)
            : null;

        protected string Type => ReportSummaryDetails?.Type;

        protected bool EmptyStateVisible { get; set; } = false;

        /// <summary>
        /// The default struct, so Items is null and TotalItemCount is 0, letting derived providers
        /// return an empty table.
        /// </summary>
        protected ItemsProviderResult<T> EmptyItemsProviderResult => default;

        protected Table<T> _table;

        /// <summary>
        /// Uses the tax-year range for the selected report's year in the settings country; without
        /// a year it falls back to the global minimum and maximum transaction dates.
        /// </summary>
        public (DateTimeOffset, DateTimeOffset) ReportRange => ReportState.Value.SelectedReport?.Year is { } year
            ? GetDateTimeTaxYearRange(SettingsState.Value.Country.Value, ReportState.Value.SelectedReport.Year)
            : (MinimumTransactionDate, MaximumTransactionDate);

        /// <summary>
        /// First entry with a direction; with none it is the default pair, whose key and value are
        /// both null.
        /// </summary>
        protected KeyValuePair<string, SortDirection?> ActiveSort => _sortIdentifierDirection.FirstOrDefault(x => x.Value is not null);

        /// <summary>
        /// Translates the local direction to the service's SortOrder through the adapter; null when
        /// nothing is sorted.
        /// </summary>
        protected SortOrder? SortOrder => ActiveSort.Value is { } sortValue
            ? SortDirectionAdapter.ToRemote(sortValue)
            : null;

        protected const string ContentCenterClass = "flex h-full items-center justify-center";

        /// <summary>
        /// Called from JS by name through _dotNetObjRef; only a left swipe closes the pane and
        /// other directions are ignored.
        /// </summary>
        [JSInvokable]
        public async Task HandleSwipeEnd(SwipeDirection swipeDirection)
        {
            if (swipeDirection == SwipeDirection.Left)
            {
                await Close();
            }
        }

        /// <summary>
        /// Sets _close and re-renders so the slide-out or fade-out class applies, waits 500 ms so
        /// the animation can run, then notifies the parent and clears the flag.
        /// </summary>
        protected async Task Close()
        {
            _close = true;
            // InvokeAsync is needed because Close is reached from a JS callback and a state
            // subscription, outside the renderer's context.
            await InvokeAsync(StateHasChanged);

            await Task.Delay(500);
            await OnCloseClick.InvokeAsync();

            _close = false;
        }

        /// <summary>
        /// Dates always use the US culture, while times below use the individual's culture; a null
        /// date yields null.
        /// </summary>
        protected string GetDateString(DateTimeOffset? date, string format = "MMM d, yyyy")
        {
            if (date == null) return null;
            return date.Value.ToString(format, CultureInfoProvider.UsCultureInfo());
        }

        /// <summary>
        /// "t" is the short time pattern of the individual's culture.
        /// </summary>
        protected string GetTimeString(DateTimeOffset? date, string format = "t")
        {
            if (date == null) return null;
            return date.Value.ToString(format, IndividualState.Value.CultureInfo);
        }

        protected string GetCurrencyString(BigDecimal value)
        {
            return value.ToLocalCurrency(IndividualState.Value.CultureInfo);
        }


        /// <summary>
        /// Duplicate ids collapse in the immutable hash set; an empty list still dispatches a
        /// request.
        /// </summary>
        protected void LoadAssets(IEnumerable<string> assetIds)
        {
            Dispatcher.Dispatch(new LoadAssetsActionRequest()
            {
                AssetIds = assetIds.ToImmutableHashSet()
            });
        }

        /// <summary>
        /// Scrolls first so the virtualizer restarts at the top, then RefreshDataAsync re-queries
        /// the items provider, which reads the current sort, then re-renders. Each step is skipped
        /// while its reference is not yet set.
        /// </summary>
        protected virtual async Task ReloadSummaryDetails()
        {
            if (_tableWrapper is not null)
            {
                await JSRuntime.ScrollToTop(_tableWrapper.Value);
            }

            if (_table?.VirtualizedContainer is not null)
            {
                await _table.VirtualizedContainer.RefreshDataAsync();
            }

            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// async void because the state subscription takes a callback without a return value.
        /// </summary>
        private async void HandleReportStateChanged()
        {
            // Any of these means there is nothing valid to show, so the pane closes instead of
            // reloading.
            if (!ReportState.Value.SelectedReportId.HasValue
                || ReportState.Value.SelectedReport == null
                || ReportState.Value.SelectedReport.RequiresPurchase
                || ReportState.Value.SelectedReport.LoadingValue != LoadingValue.Loaded)
            {
                await Close();
                return;
            }

            // Same report as last time: no reload, so unrelated state updates keep the scroll
            // position and data.
            if (_selectedReportId == ReportState.Value.SelectedReportId.Value)
                return;

            _selectedReportId = ReportState.Value.SelectedReportId.Value;
            await ReloadSummaryDetails();
        }

        public async Task AddSwipeEventListener()
        {
            _dotNetObjRef = DotNetObjectReference.Create(this);
            if (Wrapper is not null && _dotNetObjRef is not null)
            {
                await JSRuntime.AddSwipeEventListener(Wrapper,
                    _dotNetObjRef,
                    nameof(HandleSwipeEnd));
            }
        }

        /// <summary>
        /// Null arguments are ignored. Example: {date: Ascending, amount: null} with
        /// amount/Descending becomes {date: null, amount: Descending}. An identifier that is not a
        /// key clears every entry, so SortOrder becomes null.
        /// </summary>
        protected async Task HandleSortChange(SortEventArgs sortEventArgs)
        {
            if (sortEventArgs is null)
            {
                return;
            }

            foreach (var kvp in _sortIdentifierDirection)
            {
                if (kvp.Key == sortEventArgs.SortIdentifier)
                {
                    _sortIdentifierDirection[kvp.Key] = sortEventArgs.SortDirection;
                }
                else
                {
                    _sortIdentifierDirection[kvp.Key] = null;
                }
            }

            await ReloadSummaryDetails();
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            // Kept so DisposeAsyncCore can end the subscription.
            ReportStateSubscription = ReportState.Subscribe(HandleReportStateChanged);
        }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            if (_dotNetObjRef is not null)
            {
                // Swipe event listener has already been added
                return;
            }

            var windowMeasurements = await WindowService.GetWindowMeasurements();

            // Registers the swipe listener only for widths under 640; null measurements make the
            // lifted comparison false, so nothing is registered.
            if (windowMeasurements?.Width < 640)
            {
                await AddSwipeEventListener();
            }
        }

        /// <summary>
        /// Stops state callbacks and releases the reference JS holds to this component.
        /// </summary>
        protected override ValueTask DisposeAsyncCore(bool disposing)
        {
            base.DisposeAsyncCore(disposing);

            ReportStateSubscription?.Dispose();
            _dotNetObjRef?.Dispose();

            return ValueTask.CompletedTask;
        }

        /// <summary>
        /// CloseAnimationClass is null until closing, so the open animation class alone is applied
        /// until then.
        /// </summary>
        protected string SummaryDetailsWrapperClass => $"{OpenAnimationClass} {CloseAnimationClass} transform fixed md:absolute h-full w-full top-0 left-0 bg-white z-10";

        private static string OpenAnimationClass => $"{SlideLeftInAnimation[AnimationDuration._500]} md:animate-fade-in-300";

        private string CloseAnimationClass => _close ? $"{SlideLeftOutAnimation[AnimationDuration._500]} md:animate-fade-out-300" : null;

        protected string TableHeaderInfoIconClass => "ml-1.5 text-gray-600";

        protected string TableHeaderTooltipWrapperClass => "flex items-center";

        protected const string TableHeaderClass = "sticky -top-px z-10 bg-white hidden sm:table-header-group";

        protected const string TableHeaderRowClass = "h-12";

        protected const string TableHeaderCellClass = "font-medium";

        protected const string TableHeaderCellContainerClass = "flex items-center justify-end";

        protected const string TableHeaderCellSpacingClass = "w-8 xl:w-10";

        protected const string TableHeaderMenuCellSpacingClass = "w-14";

        private const string TableWrapperCommonClass = "overflow-y-auto overflow-x-hidden h-full-4";

        /// <summary>
        /// With heightMaxContent, large screens grow the wrapper to its content instead of
        /// scrolling it.
        /// </summary>
        protected string TableWrapperClass(bool heightMaxContent = false) => heightMaxContent
            ? $"{TableWrapperCommonClass} lg:overflow-y-hidden lg:h-max lg:pb-6"
            : TableWrapperCommonClass;

        protected const string TableBodyClass = "border-t border-gray-500 sm:border-t-0";

        protected const string TableBodyRowClass = $"text-base medium border-gray-500 sm:border-gray-200";

        protected const string TableBodyColumnClass = "hidden sm:table-cell";

        protected const string TableBodyCardClass = "px-6 my-3 text-lg sm:hidden flex flex-col justify-center w-screen";

        protected const string TableBodyCardLabelClass = "font-normal text-gray-700 shrink-0 mr-1";

        protected const string TableCellDateClass = "mr-1.5";

        protected const string TableCellTimeClass = "font-regular text-gray-800";

        protected const string TableCellAmountClass = "w-64 ml-6";

        protected const string ReportSummaryDetailsAmountClass = "w-48 justify-end";
    }
}

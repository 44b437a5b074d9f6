/*
 * Shows the missing-cost-basis entries of the selected report as a virtualized table. Rows are
 * fetched page by page from the report client, either as single capital gains or grouped by asset.
 * Two filters, a group-by toggle and an asset picker, write into private fields, set a change flag
 * and ask for a reload; the row loader reads those fields on its next call and clears the flag. On
 * initialization the sort state is seeded and the distinct asset ids are fetched so the asset
 * picker has choices. The render tree is built by hand, switching between an empty message and the
 * table, and drawing each row in both a wide and a stacked layout.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.Blazor.Components.Common.Table;
using DorvoVan.UI.Blazor.Components.Common.PlacementReferenceRoot;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.Extensions.Logging;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.Common.Enums;
using AssetsFilter = DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary.Details.Filters.AssetsFilter;
using GroupByFilter = DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary.Details.Filters.GroupByFilter;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using CapitalGain = DorvoVan.UI.API.Clients.ReportService.CapitalGain;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary.Details;

/// <summary>
/// Fills the base's generic detail view with MissingBasisReconciliation rows; the two adapters map
/// both API item shapes into this one row type, so either load path feeds the same table.
/// </summary>
public class MissingBasisReconciliationDetails : ReportSummaryDetailsBase<MissingBasisReconciliation>
{
    [Inject]
    public required IApiRequestErrorHandler ApiRequestErrorHandler { get; set; }

    [Inject]
    public required IAdapter<MissingBasisReconciliation, CapitalGain> CapitalGainAdapter { get; set; }

    [Inject]
    public required IAdapter<MissingBasisReconciliation, GroupedCapitalGain> GroupedCapitalGainAdapter { get; set; }

    /// <summary>
    /// Asset id sent as the assetId filter on every query, including the distinct-assets query; it
    /// stays empty until the user picks one in the asset filter.
    /// </summary>
    private string _selectedAsset = string.Empty;
    /// <summary>
    /// Set by either filter handler and cleared in the loader's finally block, so only the first
    /// page load after a filter change can switch on the empty message.
    /// </summary>
    private bool _filterChanged = false;
    /// <summary>
    /// Ids returned by the distinct-assets query; it starts as an empty list, so Assets yields an
    /// empty set until LoadAssets finishes.
    /// </summary>
    private IEnumerable<string> _assetIds = new List<string>();
    /// <summary>
    /// Chooses the grouped endpoint and adapter in the loader, and hides the timestamp column in
    /// both the header and the rows.
    /// </summary>
    private bool _groupBySelected = false;

    private Guid IndividualId => IndividualState.Value.IndividualId;
    /// <summary>
    /// Requires a selected report, because Value on an empty nullable Guid throws
    /// InvalidOperationException.
    /// </summary>
    private Guid ReportId => ReportState.Value.SelectedReportId!.Value;

    /// <summary>
    /// Keeps only the global assets whose key appears in _assetIds, giving the asset filter its
    /// choices; Contains on the sequence is a linear scan for each asset.
    /// </summary>
    private IImmutableSet<Asset> Assets => AssetsState.Value.Assets
        .Where(o => _assetIds.Contains(o.Key))
        .Select(o => o.Value)
        .ToImmutableHashSet();

    /// <summary>
    /// Stores the toggle before reloading, because the loader reads _groupBySelected to pick which
    /// endpoint to call.
    /// </summary>
    private async Task HandleGroupByFilterChanged(bool value)
    {
        _groupBySelected = value;
        _filterChanged = true;
        await ReloadSummaryDetails();
    }

    /// <summary>
    /// Same pattern as the group-by handler: the selection must be stored before the reload, since
    /// every query reads _selectedAsset.
    /// </summary>
    private async Task HandleAssetsFilterValueChanged(string selectedAsset)
    {
        _selectedAsset = selectedAsset;
        _filterChanged = true;
        await ReloadSummaryDetails();
    }

    /// <summary>
    /// Fetches the distinct asset ids among missing-basis capital gains, narrowed by the current
    /// asset selection, and passes them to the LoadAssets overload that takes the ids. On an
    /// ApiException the shared handler runs and _assetIds keeps its previous value.
    /// </summary>
    private async Task LoadAssets()
    {
        try
        {
            var assetIds = await Client.GetDistinctCapitalGainsAssetsAsync(
                individualId: IndividualId,
                reportId: ReportId,
                term: null,
                isMissingBasis: true,
                assetId: _selectedAsset);

            _assetIds = assetIds;
            LoadAssets(_assetIds);
        }
        catch (ApiException e)
        {
            await ApiRequestErrorHandler.TryHandleError(e);
        }
    }

    #region Load Records
    /// <summary>
    /// Turns one virtualizer request into an offset/limit page: StartIndex becomes the offset and
    /// Count the limit. For example, StartIndex 40 with Count 20 asks for items 40 to 59.
    /// TotalItemCount tells the virtualizer how large the whole list is.
    /// </summary>
    private async Task<ItemsProviderResult<MissingBasisReconciliation>> LoadCapitalGains(
        ItemsProviderRequest request)
    {
        var data = await Client.GetCapitalGainsAsync(
            individualId: IndividualId,
            reportId: ReportId,
            offset: request.StartIndex,
            limit: request.Count,
            sortBy: ActiveSort.Key,
            sortOrder: SortOrder,
            term: null,
            isMissingBasis: true,
            assetId: _selectedAsset);

        // Items is a deferred Select, so the Any check in the loader and the table's later
        // enumeration each run the adapter over the items.
        return new ItemsProviderResult<MissingBasisReconciliation>(
            data.Items.Select(x => CapitalGainAdapter.ToLocal(x)),
            data.TotalItemCount);
    }

    /// <summary>
    /// Uses the same paging as LoadCapitalGains but calls the grouped endpoint, and each item is
    /// mapped by the grouped adapter.
    /// </summary>
    private async Task<ItemsProviderResult<MissingBasisReconciliation>> LoadGroupedCapitalGains(
        ItemsProviderRequest request)
    {
        var data = await Client.GetGroupedCapitalGainsAsync(
            individualId: IndividualId,
            reportId: ReportId,
            offset: request.StartIndex,
            limit: request.Count,
            sortBy: ActiveSort.Key,
            sortOrder: SortOrder,
            term: null,
            isMissingBasis: true,
            assetId: _selectedAsset);

        return new ItemsProviderResult<MissingBasisReconciliation>(
            data.Items.Select(x => GroupedCapitalGainAdapter.ToLocal(x)),
            data.TotalItemCount);
    }

    /// <summary>
    /// Function to get users' MissingBasisReconciliation from given details.
    /// </summary>
    private async Task<ItemsProviderResult<MissingBasisReconciliation>> LoadMissingBasisReconciliation(
        ItemsProviderRequest request)
    {
        try
        {
            // The endpoint is chosen on every call, so a toggle takes effect on the next page
            // request.
            var result = _groupBySelected 
                ? await LoadGroupedCapitalGains(request) 
                : await LoadCapitalGains(request);

            // An empty result turns the message on only right after a filter change. An empty
            // first load leaves the table showing with no rows.
            if (_filterChanged && !result.Items.Any())
            {
                EmptyStateVisible = true;
            }
            else
            {
                EmptyStateVisible = false;
            }

            return result;
        }
        catch (ApiException e)
        {
            // On an API failure the shared handler runs and the virtualizer receives an empty page
            // instead of an exception; EmptyStateVisible keeps its earlier value.
            await ApiRequestErrorHandler.TryHandleError(e);

            return EmptyItemsProviderResult;
        }
        catch (Exception e)
        {
            // Any other failure is logged and also answered with an empty page.
            Logger.LogError(e, "Exception");

            return EmptyItemsProviderResult;
        }
        finally
        {
            // Runs on success and on failure, so a failed load after a filter change does not
            // leave the flag set for a later page.
            _filterChanged = false;
        }
    }
    #endregion

    protected override async Task OnInitializedAsync()
    {
        // All three keys must exist before rendering, because the header indexes this dictionary
        // by Amount, DateSold and GainLoss, and a missing key throws KeyNotFoundException.
        // GainLoss starts descending and the other two start unsorted.
        _sortIdentifierDirection = new Dictionary<string, SortDirection?>()
        {
            {"Amount", null},
            {"DateSold", null},
            {"GainLoss", SortDirection.Descending},
        };

        // The asset ids are awaited before the base initialization runs.
        await LoadAssets();

        await base.OnInitializedAsync();
    }

    /// <summary>
    /// The grouped view uses the shared header cell class. The ungrouped view fixes the width at
    /// w-64, matching the w-64 on each row's amount cell.
    /// </summary>
    private string AmountColumnHeaderClass => _groupBySelected
        ? TableHeaderCellClass
        : "w-64 font-medium";

    #region Layout
    /// <summary>
    /// Wraps all content in a fixed PlacementReferenceRoot and captures it into
    /// _placementReferenceRoot. Sequence numbers are hard-coded and must stay unique and stable
    /// within each builder method, because the renderer diffs frames by them.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PlacementReferenceRoot>(0);
        builder.AddComponentParameter(1, "Class", SummaryDetailsWrapperClass);
        builder.AddComponentParameter(2, "IsFixed", true);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)RenderContent);
        builder.AddComponentReferenceCapture(162, value => _placementReferenceRoot = (PlacementReferenceRoot)value);
        builder.CloseComponent();
    }

    private void RenderContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ReportSummaryDetailsHeader>(4);
        builder.AddComponentParameter(5, "Title", Title);
        builder.AddComponentParameter(6, "Subtitle", Subtitle);
        builder.AddComponentParameter(7, "OnCloseClick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
        builder.AddAttribute(8, "Filters", (RenderFragment)RenderFilters);
        builder.CloseComponent();

        // The wrapper div and its reference capture exist in both branches, so _tableWrapper is
        // set whether the table or the message is shown.
        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", TableWrapperClass(false));
        builder.AddElementReferenceCapture(21, value => _tableWrapper = value);

        // While the message shows, the table component is not rendered here, so it requests no
        // pages.
        if (EmptyStateVisible)
        {
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", ContentCenterClass);
            builder.AddContent(24, "Your report has no entries with missing cost basis.");
            builder.CloseElement();
        }
        else
        {
            // The table calls LoadMissingBasisReconciliation for each page it needs. RowTemplate
            // wraps RenderRow, so each item is drawn using the group-by state at render time.
            builder.OpenComponent<Table<MissingBasisReconciliation>>(25);
            builder.AddComponentParameter(26, "Virtualize", true);
            builder.AddComponentParameter(27, "ItemSize", 44);
            builder.AddComponentParameter(28, "OverscanCount", 20);
            builder.AddComponentParameter(29, "GetItems",
                new Func<ItemsProviderRequest, Task<ItemsProviderResult<MissingBasisReconciliation>>>(LoadMissingBasisReconciliation));
            builder.AddComponentParameter(30, "BodyRowClass", TableBodyRowClass);
            builder.AddComponentParameter(31, "HeaderRowClass", TableHeaderRowClass);
            builder.AddComponentParameter(32, "HeaderClass", TableHeaderClass);
            builder.AddComponentParameter(33, "BodyClass", TableBodyClass);
            builder.AddComponentParameter(34, "FirstPagePlaceholderCount", 2);
            builder.AddComponentParameter(35, "Header", (RenderFragment)RenderTableHeader);
            builder.AddComponentParameter(85, "RowTemplate",
                (RenderFragment<MissingBasisReconciliation>)(context => rowBuilder => RenderRow(rowBuilder, context)));
            builder.AddComponentParameter(149, "Placeholder", (RenderFragment)RenderLoadingRow);
            builder.AddComponentReferenceCapture(161, value => _table = (Table<MissingBasisReconciliation>)value);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Both ValueChanged callbacks are created with this component as receiver, so Blazor
    /// re-renders it after each awaited handler and its reload.
    /// </summary>
    private void RenderFilters(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GroupByFilter>(9);
        builder.AddComponentParameter(10, "Value", _groupBySelected);
        builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<bool>(this, HandleGroupByFilterChanged));
        builder.AddComponentParameter(12, "Label", "Group by asset");
        builder.CloseComponent();

        builder.OpenComponent<AssetsFilter>(14);
        builder.AddComponentParameter(15, "SelectedAsset", _selectedAsset);
        builder.AddComponentParameter(16, "Assets", Assets);
        builder.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<string>(this, HandleAssetsFilterValueChanged));
        builder.CloseComponent();
    }

    /// <summary>
    /// Header cells mirror the row cells in order: amount, timestamp only when ungrouped, impact,
    /// then an empty menu cell. The tooltip helper takes nine sequence numbers from its start, so
    /// the Amount tooltip at 46 uses 46 to 54 and the next cell starts at 55. The impact tooltip at
    /// 73 uses 73 to 81, and the menu cell starts at 83.
    /// </summary>
    private void RenderTableHeader(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TableHeaderCell>(36);
        builder.AddComponentParameter(37, "OnClick", EventCallback.Factory.Create<TableHeaderCell.SortEventArgs>(this, HandleSortChange));
        builder.AddComponentParameter(38, "SortDirection", _sortIdentifierDirection["Amount"]);
        builder.AddComponentParameter(39, "SortIdentifier", "Amount");
        builder.AddComponentParameter(40, "SortEnabled", true);
        builder.AddComponentParameter(41, "SortIconPlacement", Placement.Left);
        builder.AddComponentParameter(42, "ContentClass", "ml-6");
        builder.AddComponentParameter(43, "Class", AmountColumnHeaderClass);
        builder.AddAttribute(44, "ChildContent", (RenderFragment)(cellBuilder =>
        {
            cellBuilder.AddMarkupContent(45, "<span>Amount Reconciled</span>");
            RenderInfoTooltip(cellBuilder, 46,
                "The total amount of this asset that cost basis data was missing for.",
                Placement.BottomStart);
        }));
        builder.CloseComponent();

        if (!_groupBySelected)
        {
            builder.OpenComponent<TableHeaderCell>(55);
            builder.AddComponentParameter(56, "OnClick", EventCallback.Factory.Create<TableHeaderCell.SortEventArgs>(this, HandleSortChange));
            builder.AddComponentParameter(57, "SortDirection", _sortIdentifierDirection["DateSold"]);
            builder.AddComponentParameter(58, "SortIdentifier", "DateSold");
            builder.AddComponentParameter(59, "SortEnabled", true);
            builder.AddComponentParameter(60, "Class", TableHeaderCellClass);
            builder.AddAttribute(61, "ChildContent", (RenderFragment)(cellBuilder => cellBuilder.AddContent(62, "Timestamp")));
            builder.CloseComponent();
        }

        builder.OpenComponent<TableHeaderCell>(63);
        builder.AddComponentParameter(64, "OnClick", EventCallback.Factory.Create<TableHeaderCell.SortEventArgs>(this, HandleSortChange));
        builder.AddComponentParameter(65, "SortDirection", _sortIdentifierDirection["GainLoss"]);
        builder.AddComponentParameter(66, "SortIdentifier", "GainLoss");
        builder.AddComponentParameter(67, "SortEnabled", true);
        builder.AddComponentParameter(68, "SortIconPlacement", Placement.Left);
        builder.AddComponentParameter(69, "ContentClass", TableHeaderCellContainerClass);
        builder.AddComponentParameter(70, "Class", "w-48 font-medium");
        builder.AddAttribute(71, "ChildContent", (RenderFragment)(cellBuilder =>
        {
            cellBuilder.AddMarkupContent(72, "<span>Potential Report Impact</span>");
            RenderInfoTooltip(cellBuilder, 73,
                "The potential impact this missing cost basis transaction has on your net gains/losses.",
                Placement.BottomEnd);
        }));
        builder.CloseComponent();

        builder.OpenComponent<TableHeaderCell>(83);
        builder.AddComponentParameter(84, "Class", TableHeaderMenuCellSpacingClass);
        builder.CloseComponent();
    }

    /// <summary>
    /// Draws an info icon inside a tooltip, using sequence through sequence + 8; callers must leave
    /// that range free. Placement is cast to its nullable form for the component parameter.
    /// </summary>
    private void RenderInfoTooltip(RenderTreeBuilder builder, int sequence, string content, Placement placement)
    {
        builder.OpenComponent<Tooltip>(sequence);
        builder.AddComponentParameter(sequence + 1, "Content", content);
        builder.AddComponentParameter(sequence + 2, "Placement", (Placement?)placement);
        builder.AddComponentParameter(sequence + 3, "WrapperClass", TableHeaderTooltipWrapperClass);
        builder.AddAttribute(sequence + 4, "ChildContent", (RenderFragment)(iconBuilder =>
        {
            iconBuilder.OpenComponent<Icon>(sequence + 5);
            iconBuilder.AddComponentParameter(sequence + 6, "Class", TableHeaderInfoIconClass);
            iconBuilder.AddComponentParameter(sequence + 7, "Type", IconType.Info);
            iconBuilder.AddComponentParameter(sequence + 8, "Size", (Size?)Size.Small);
            iconBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderRow(RenderTreeBuilder builder, MissingBasisReconciliation context)
    {
        // Looked up once and shared by the wide and stacked amount cells.
        var asset = AssetsState.Value.GetAsset(context.AssetId);

        // The table cells are hidden below the sm breakpoint, and the stacked div further down is
        // shown only there, so each row carries the same data in two layouts.
        builder.OpenElement(86, "td");
        builder.AddAttribute(87, "class", "hidden sm:table-cell");
        builder.OpenComponent<ReportSummaryDetailsAmount>(88);
        builder.AddComponentParameter(89, "Amount", context.AmountReconciled);
        builder.AddComponentParameter(90, "Asset", asset);
        builder.AddComponentParameter(91, "Class", "w-64 ml-6");
        builder.CloseComponent();
        builder.CloseElement();

        // Skipped when grouped, so the row keeps the same columns as the header.
        if (!_groupBySelected)
        {
            builder.OpenElement(92, "td");
            builder.AddAttribute(93, "class", "hidden sm:table-cell");
            builder.OpenElement(94, "span");
            builder.AddAttribute(95, "class", "mr-1.5");
            builder.AddContent(96, GetDateString(context.Timestamp, "MMM d, yyyy"));
            builder.CloseElement();
            builder.OpenElement(98, "span");
            builder.AddAttribute(99, "class", "font-regular text-gray-800");
            builder.AddContent(100, GetTimeString(context.Timestamp, "t"));
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(101, "td");
        builder.AddAttribute(102, "class", "text-right hidden sm:table-cell");
        builder.AddContent(103, GetCurrencyString(context.PotentialReportImpact));
        builder.CloseElement();

        builder.OpenElement(105, "td");
        builder.AddAttribute(106, "class", "hidden sm:table-cell");
        builder.OpenComponent<ReportSummaryDetailsMenu>(107);
        builder.AddComponentParameter(108, "TransactionId", context.LedgerEntryId);
        builder.AddComponentParameter(109, "AssetId", context.AssetId);
        builder.CloseComponent();
        builder.CloseElement();

        // Small-screen card with the amount, the timestamp when ungrouped, the impact, a divider
        // and the menu, using its own sequence range after the wide cells.
        builder.OpenElement(111, "div");
        builder.AddAttribute(112, "class", "px-6 h-40 px-6 my-3 text-lg sm:hidden flex flex-col justify-center w-screen");

        builder.OpenElement(113, "div");
        builder.AddAttribute(114, "class", "flex justify-between");
        builder.OpenElement(115, "div");
        builder.AddAttribute(116, "class", "font-normal text-gray-700 shrink-0 mr-1");
        builder.AddContent(117, "Amount: ");
        builder.CloseElement();
        builder.OpenComponent<ReportSummaryDetailsAmount>(119);
        builder.AddComponentParameter(120, "Amount", context.AmountReconciled);
        builder.AddComponentParameter(121, "Asset", asset);
        builder.AddComponentParameter(122, "Class", "w-48 justify-end");
        builder.CloseComponent();
        builder.CloseElement();

        // The same group-by check as the wide layout, so both layouts drop the timestamp together.
        if (!_groupBySelected)
        {
            builder.OpenElement(123, "div");
            builder.AddAttribute(124, "class", "flex justify-between mt-2");
            builder.OpenElement(125, "div");
            builder.AddAttribute(126, "class", "font-normal text-gray-700 shrink-0 mr-1");
            builder.AddContent(127, "Timestamp: ");
            builder.CloseElement();
            builder.OpenElement(129, "div");
            builder.OpenElement(130, "span");
            builder.AddAttribute(131, "class", "mr-1.5");
            builder.AddContent(132, GetDateString(context.Timestamp, "MMM d, yyyy"));
            builder.CloseElement();
            builder.OpenElement(134, "span");
            builder.AddAttribute(135, "class", "font-regular text-gray-800");
            builder.AddContent(136, GetTimeString(context.Timestamp, "t"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(137, "div");
        builder.AddAttribute(138, "class", "flex justify-between mt-2");
        builder.OpenElement(139, "span");
        builder.AddAttribute(140, "class", "font-normal text-gray-700 shrink-0 mr-1");
        builder.AddContent(141, "Potential Report Impact: ");
        builder.CloseElement();
        builder.AddContent(143, GetCurrencyString(context.PotentialReportImpact));
        builder.CloseElement();

        builder.AddMarkupContent(144, "<div class=\"h-px bg-gray-200 my-3\"></div>");

        builder.OpenElement(145, "div");
        builder.OpenComponent<ReportSummaryDetailsMenu>(146);
        builder.AddComponentParameter(147, "TransactionId", context.LedgerEntryId);
        builder.AddComponentParameter(148, "AssetId", context.AssetId);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Placeholder row spanning all columns. The second skeleton is hidden from sm up, matching the
    /// taller h-32 stacked layout against the h-10 table rows.
    /// </summary>
    private static void RenderLoadingRow(RenderTreeBuilder builder)
    {
        builder.OpenElement(150, "td");
        builder.AddAttribute(151, "colspan", "100%");
        builder.AddAttribute(152, "class", "h-32 sm:h-10");
        builder.OpenElement(153, "div");
        builder.AddAttribute(154, "class", "px-6 flex flex-col justify-center space-y-3");
        builder.OpenComponent<Skeleton>(155);
        builder.AddComponentParameter(156, "Height", "h-4.5");
        builder.CloseComponent();
        builder.OpenComponent<Skeleton>(158);
        builder.AddComponentParameter(159, "Height", "h-4.5");
        builder.AddComponentParameter(160, "Class", "sm:hidden");
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }
    #endregion
}

/*
 * Code-behind for a Blazor component that lists end-of-year closing positions in a virtualized
 * view, filterable by asset. On initialization it sets the default sort and fetches the asset ids
 * for the filter, then runs the base initialization. Each virtualization request fetches one page
 * of closing positions using the current sort and selected asset, and adapts the DTOs to local
 * models. Changing the asset filter flags the change and reloads, so that reload can show the
 * empty state.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary.Details.Filters;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using AssetClosingPositionDto = DorvoVan.UI.API.Clients.ReportService.AssetClosingPositionDto;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary.Details;

public partial class EndOfYearPositionDetails : ReportSummaryDetailsBase<EndOfYearPosition>
{
    [Inject]
    public required IApiRequestErrorHandler ApiRequestErrorHandler { get; set; }

    [Inject]
    public required IAdapter<EndOfYearPosition, AssetClosingPositionDto> Adapter { get; set; }

    /// <summary>
    /// This is recomputed on every read. It keeps only assets from global state whose key is among
    /// the ids fetched by LoadAssets, so it stays empty until that call succeeds.
    /// </summary>
    private IImmutableSet<Asset> Assets =>
        AssetsState.Value.Assets.Where(o => _assetIds.Contains(o.Key))
            .Select(o => o.Value)
            .ToImmutableHashSet();

    private Guid IndividualId => IndividualState.Value.IndividualId;

    /// <summary>
    /// This throws if no report is selected, because the nullable id is unwrapped with .Value.
    /// </summary>
    private Guid ReportId => ReportState.Value.SelectedReportId!.Value;

    /// <summary>
    /// This starts empty and is passed to both client calls, so the asset list and the positions
    /// use the same filter value.
    /// </summary>
    private string _selectedAsset = string.Empty;

    private IEnumerable<string> _assetIds = [];

    private async Task LoadAssets()
    {
        try
        {
            var assetIds = await Client.GetDistinctClosingPositionsAssetsAsync(IndividualId, ReportId, _selectedAsset);
            _assetIds = assetIds;

            LoadAssets(_assetIds);
        }
        catch (ApiException e)
        {
            // API errors go to the shared handler and other exceptions are only logged. In both
            // cases the previous ids stay in place.
            await ApiRequestErrorHandler.TryHandleError(e, false);
        }
        catch (Exception e)
        {
            Logger.LogError(e, "GetDistinctClosingPositionsAssetsAsync Exception.");
        }
    }

    /// <summary>
    /// This is set by a filter change and cleared in the finally of the next page load. Only the
    /// first load after a filter change can therefore turn the empty state on.
    /// </summary>
    private bool _filterChanged;

    private async Task<ItemsProviderResult<EndOfYearPosition>> LoadEndOfYearPosition(ItemsProviderRequest request)
    {
        try
        {
            var result = await Client.GetClosingPositionsAsync(IndividualId,
                                                               ReportId,
                                                               request.StartIndex,
                                                               request.Count,
                                                               ActiveSort.Key,
                                                               SortOrder,
                                                               _selectedAsset);
            // For example, picking an asset with no positions returns zero items right after the
            // change, which shows the empty state. A later request hides it again.
            if (_filterChanged && !result.Items.Any())
            {
                EmptyStateVisible = true;
            }
            else
            {
                EmptyStateVisible = false;
            }

            // The server's total count, not the page size, lets the virtualized view size its
            // whole scroll range.
            return new ItemsProviderResult<EndOfYearPosition>(result.Items.Select(x => Adapter.ToLocal(x)), result.TotalItemCount);
        }
        catch (ApiException e)
        {
            await ApiRequestErrorHandler.TryHandleError(e, false);

            // On failure the view gets an empty result instead of an exception.
            return EmptyItemsProviderResult;
        }
        catch (Exception e)
        {
            Logger.LogError(e, "LoadEndOfYearPosition Exception.");

            return EmptyItemsProviderResult;
        }
        finally
        {
            _filterChanged = false;
        }
    }

    private async Task HandleAssetsFilterValueChanged(string selectedAsset)
    {
        _selectedAsset = selectedAsset;
        _filterChanged = true;

        await ReloadSummaryDetails();
    }

    protected override async Task OnInitializedAsync()
    {
        // Only AcquisitionDate has a direction, so it is the initial sort, and it is set before
        // the asset load and the base initialization run.
        _sortIdentifierDirection = new Dictionary<string, SortDirection?>
        {
            { "Amount", null },
            { "AcquisitionDate", SortDirection.Descending },
            { "CostBasis", null },
            { "Asset", null }
        };

        await LoadAssets();
        await base.OnInitializedAsync();
    }
}

/*
 * Loads the tax loss harvesting rows for the current individual and selected report, converts them
 * to local models and tracks whether any exist, so the base class can show its empty state.
 * Loading runs on initialization and again whenever the base class asks for a reload. API errors
 * go first to a shared handler, while other failures show a snackbar. The finally block always
 * marks loading as done and re-renders.
 */
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.Abstractions;
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.Numerics;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary.Details;

public partial class TaxLossHarvestingDetails : ReportSummaryDetailsBase<TaxLossHarvesting>
{
    private const string DefaultErrorMessage = "Unable to load Tax Loss Harvesting Details. Please reload the page to try again.";

    private bool _itemsLoaded;
    private bool _itemsExist;

    [Inject] private IApiRequestErrorHandler ApiRequestErrorHandler { get; set; } = null!;

    [Inject] public IAdapter<TaxLossHarvesting, AssetLossHarvesting> Adapter { get; set; } = null!;

    [Inject] public ISnackbarService SnackbarService { get; set; } = null!;

    private List<TaxLossHarvesting> _taxLossHarvestingResults = new();

    protected override async Task ReloadSummaryDetails() { await GetTaxLossHarvestingDetails(); }

    private async Task GetTaxLossHarvestingDetails()
    {
        try
        {
            // A report must be selected, since the ID is read with .Value; if none is, the
            // exception falls into the general catch and shows the error message.
            var taxLossHarvestingResults = await Client.GetLossHarvestingAsync(IndividualState.Value.IndividualId, ReportState.Value.SelectedReportId!.Value);
            var distinctAssetIds = taxLossHarvestingResults.Select(x => x.AssetId).Distinct();

            // Each asset ID is passed once, even when several rows share it.
            LoadAssets(distinctAssetIds);

            _taxLossHarvestingResults = new List<TaxLossHarvesting>(taxLossHarvestingResults.Select(x => Adapter.ToLocal(x)));
        }
        catch (ApiException ex)
        {
            var didHandle = await ApiRequestErrorHandler.TryHandleError(ex, false);
            if (!didHandle)
            {
                SnackbarService.Add(DefaultErrorMessage, DisplayType.Error, true, false);
            }
        }
        catch
        {
            SnackbarService.Add(DefaultErrorMessage, DisplayType.Error, true, false);
        }
        finally
        {
            _itemsLoaded = true;

            // When the call fails, the list from the previous load is kept, so on a first load the
            // empty state appears.
            _itemsExist = _taxLossHarvestingResults.Any();
            EmptyStateVisible = !_itemsExist;

            StateHasChanged();
        }
    }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        await GetTaxLossHarvestingDetails();
    }
}

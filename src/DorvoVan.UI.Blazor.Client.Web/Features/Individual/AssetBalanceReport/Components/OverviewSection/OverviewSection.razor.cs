/*
 * Code-behind that exposes the selected asset balance overview from the injected report state to
 * its markup. The value is nullable, so the markup must handle a missing overview.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Components.BalanceReportSummaryItem;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Models;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Components.OverviewSection;

public partial class OverviewSection : StatefulComponent
{
    [Inject]
    public required IStateLoader<AssetBalanceReportState> AssetBalanceReportState { get; set; }

    /// <summary>
    /// Reads the state on every access rather than caching, so each render shows the current
    /// selection.
    /// </summary>
    private AssetBalanceOverview? Overview => AssetBalanceReportState.Value.SelectedBalanceReportOverview;
}

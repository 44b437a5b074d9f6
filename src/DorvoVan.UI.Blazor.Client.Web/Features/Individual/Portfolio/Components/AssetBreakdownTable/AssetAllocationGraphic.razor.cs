/*
 * Turns the portfolio's asset holdings into a stacked bar. Each holding entry becomes one data
 * point, whose colour is picked by the entry's index from a fixed ten-colour palette, whose width
 * comes from its allocation fraction, and whose tooltip pairs the asset's display name from the
 * assets state with its percentage. The component forwards these points and its Class parameter to
 * StackedBar.
 */
using System.Collections.Generic;
using System.Linq;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.StackedBar;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdownTable;

public class AssetAllocationGraphic : global::DorvoVan.UI.Blazor.Client.Web.Common.Components.StatefulComponent
{
    #region Properties

    [Inject] public required IStateLoader<PortfolioState> PortfolioState { get; set; }
    [Inject] public required IState<AssetsState> AssetsState { get; set; }

    [Parameter] public string? Class { get; set; }

    /// <summary>
    /// Rebuilt from current state on every render. Percent truncates while the tooltip's format
    /// rounds, so an allocation of 0.457 gives a bar of 45 and a tooltip of 46%. If GetAsset finds
    /// nothing, the name part of the tooltip is empty.
    /// </summary>
    private IList<StackedBarDataPoint> DataPoints =>
        PortfolioState.Value.AssetHoldings.Entries.Select((o, i) => new StackedBarDataPoint
        {
            Color = _colors[i % _colors.Keys.Count],
            Percent = (int)(o.Allocation * 100),
            Tooltip = $"{AssetsState.Value.GetAsset(o.AssetId)?.DisplayName} - {o.Allocation * 100:###00}%"
        }).ToList();
    
    /// <summary>
    /// Keys run 0 to 9 without gaps, so the index modulo Keys.Count always finds a colour. The
    /// eleventh entry (index 10) reuses colour 0.
    /// </summary>
    private static readonly IDictionary<int, string> _colors = new Dictionary<int, string>
    {
        { 0, "#F7931A" },
        { 1, "#8A92B2" },
        { 2, "#2FA7AF" },
        { 3, "#E10078" },
        { 4, "#3468D1" },
        { 5, "#26A17B" },
        { 6, "#2775CA" },
        { 7, "#8247E5" },
        { 8, "#23292F" },
        { 9, "#FF007A" }
    };

    #endregion

    #region Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<StackedBar>(0);
        builder.AddComponentParameter(1, "Class", Class);
        builder.AddComponentParameter(2, "DataPoints", DataPoints);
        builder.CloseComponent();
    }

    #endregion
}

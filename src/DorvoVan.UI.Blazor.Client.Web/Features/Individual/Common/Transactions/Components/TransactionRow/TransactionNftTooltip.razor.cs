/*
 * Shows a tooltip previewing the NFT behind a transaction's assets, and loads that preview through
 * the Fluxor store on the first hover. The first id enumerated from AssetIds is treated as
 * primary, and its asset and preview are looked up in AssetsState on every read. HandleMouseOver
 * measures whether the tooltip fits to the right and otherwise places it below. It then either
 * dispatches the preview load once or holds off further hovers for a throttle interval. The two
 * private flags carry this hover state between calls.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Immutable;
using System.Linq;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Fixed;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using NftPreviewAction = DorvoVan.UI.State.Features.Global.Assets.Actions.LoadNftPreview.LoadNftPreviewActionRequest;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;


public partial class TransactionNftTooltip : StatefulComponent
{
    /// <summary>
    /// Height in pixels passed to FitsPlacement when testing whether the tooltip fits on the right.
    /// </summary>
    private const int TooltipHeight = 220;

    /// <summary>
    /// Set once the preview load has been dispatched, so later hovers take the throttle branch
    /// instead of dispatching again.
    /// </summary>
    private bool _mouseOverInitial;
    private bool _mouseOverThrottle;
    /// <summary>
    /// Throttle length in milliseconds, passed to Task.Delay; while it runs, HandleMouseOver
    /// returns immediately.
    /// </summary>
    private int _mouseOverThrottleInterval = 1000;
    private ElementReference _tooltip;
    /// <summary>
    /// Starting placement, used until the first hover measures the available space and switches it
    /// to right or bottom.
    /// </summary>
    private Placement _tooltipPlacement = Placement.right_start;

    private const string WrapperClass = "flex items-center pointer-events-auto pl-1 pr-2";

    [Inject] public required IState<AssetsState> AssetsState { get; set; }
    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Inject] public required IFixedService FixedService { get; set; }
    [Parameter] public IImmutableSet<string>? AssetIds { get; set; }
    [CascadingParameter(Name = "PlacementReferenceRoot")] public ElementReference? Wrapper { get; set; }
    [CascadingParameter(Name = "Transaction")] public global::DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction? Transaction { get; set; }

    /// <summary>
    /// An ignored transaction disables the tooltip; with no cascaded transaction it stays enabled.
    /// </summary>
    private bool TooltipDisabled => Transaction?.Ignored ?? false;

    private int AssetsCount => AssetIds?.Count ?? 0;
    
    private string? PrimaryAssetId => AssetIds?.FirstOrDefault();

    private Asset? PrimaryAsset => AssetsState.Value.GetAsset(PrimaryAssetId);

    /// <summary>
    /// Null when there is no primary id or the store holds no preview for it yet, for example
    /// before the first hover's dispatch completes.
    /// </summary>
    private NftPreview? NftPreview =>
        PrimaryAssetId != null && AssetsState.Value.NftPreviews.ContainsKey(PrimaryAssetId)
            ? AssetsState.Value.NftPreviews[PrimaryAssetId]
            : null;

    private async Task HandleMouseOver()
    {
        // Returns without doing anything when the primary asset is unknown to the store or a
        // throttle delay is still running.
        if (PrimaryAsset == null || _mouseOverThrottle) return;

        var fits = await FixedService.FitsPlacement(Placement.right, _tooltip, TooltipHeight, Wrapper);
        _tooltipPlacement = fits ? Placement.right : Placement.bottom;

        // On initial mouse over delay for tooltip & popover
        if (_mouseOverInitial || !string.IsNullOrEmpty(NftPreview?.ImageLink))
        {
            // Once a preview has been requested or an image link exists, a hover only updates
            // placement and then blocks further hovers for the interval.
            _mouseOverThrottle = true;
            await Task.Delay(_mouseOverThrottleInterval);
            _mouseOverThrottle = false;
        }
        else
        {
            // Setting the flag before dispatching means the load is requested once per component
            // instance, even if the preview never arrives.
            _mouseOverInitial = true;
            Dispatcher.Dispatch(new NftPreviewAction(PrimaryAsset));
        }
    }
}

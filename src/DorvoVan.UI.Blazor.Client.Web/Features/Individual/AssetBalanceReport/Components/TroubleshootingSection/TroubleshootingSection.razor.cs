/*
 * Drives the troubleshooting section of the asset balance report entirely from injected state,
 * with no local copies. Every displayed value, including the card text, the expand icon and the
 * CSS classes, is a computed property read again from the report state. Toggling dispatches a
 * visibility action and leaves the store to flip the open flag. Scrolling to the first
 * negative-balance transaction is handed to the parent through the HandleScrollToTransaction
 * callback.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Troubleshooting;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Warnings;
using DorvoVan.UI.Blazor.Components;
using DorvoVan.UI.Blazor.Components.Common;
using static DorvoVan.UI.Blazor.Components.Common.Attributes;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.SetTroubleshootingSectionVisibility;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Components.TroubleshootingSection;

public partial class TroubleshootingSection : StatefulComponent
{
    private const string WrapperCommonClass = "mt-6 overflow-x-hidden";

    [Inject]
    public required IState<AssetsState> AssetsState { get; set; }

    [Inject]
    public required IStateLoader<AssetBalanceReportState> AssetBalanceReportState { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Parameter]
    public required Func<long, Task> HandleScrollToTransaction { get; set; }

    [Parameter]
    public AnimationDuration AnimationDuration { get; set; } = AnimationDuration.ThreeHundred;

    private readonly NegativeBalanceWarning _negativeBalanceWarning = new();

    /// <summary>
    /// A null selected asset id is passed to GetAsset as an empty string. If no asset comes back,
    /// Asset is null and the ticker in CardText interpolates as empty text.
    /// </summary>
    private Asset? Asset => AssetsState.Value.GetAsset(AssetBalanceReportState.Value.SelectedAssetId ?? string.Empty);
    private LoadingValue LoadingValue => AssetBalanceReportState.Value.AssetBalanceWarningLoadingValue;

    private long? AssetBalanceWarningTransactionId => AssetBalanceReportState.Value.SelectedAssetBalanceWarningTransactionId;

    private string MainSectionExpandText => AssetBalanceReportState.Value.TroubleshootingSectionOpen
        ? "Hide Section"
        : "Show Section";

    private IconType MainSectionIconType => AssetBalanceReportState.Value.TroubleshootingSectionOpen
        ? IconType.Triangle
        : IconType.TriangleInvert;

    private string CardText =>
        $"Based on your imported data, you have negative calculated balances of {Asset?.TickerSymbol}. " +
        $"Review transactions to ensure accurate and complete data.";

    /// <summary>
    /// Sends the negation of the open flag as the store holds it now; the component keeps no flag
    /// of its own.
    /// </summary>
    private void ToggleMainSectionExpand() =>
        Dispatcher.Dispatch(new SetTroubleshootingSectionVisibilityAction
        {
            Open = !AssetBalanceReportState.Value.TroubleshootingSectionOpen
        });

    private async Task ViewFirstNegativeBalanceClicked()
    {
        // When no warning transaction id is selected, the click returns early, so the callback
        // only ever receives a real id.
        if (AssetBalanceReportState.Value.SelectedAssetBalanceWarningTransactionId is not { } transactionId) return;

        await HandleScrollToTransaction(transactionId);
    }

    /// <summary>
    /// While closed, a negative bottom margin the same size as the mt-6 top margin is appended.
    /// </summary>
    private string WrapperClass =>
        AssetBalanceReportState.Value.TroubleshootingSectionOpen
            ? WrapperCommonClass
            : WrapperCommonClass + " -mb-6";

    private string CardsWrapperClass =>
        CardsWrapperHeightClass + " mt-6 grid grid-cols-1 md:grid-cols-2 lg:grid-cols-3 gap-6 overflow-hidden";

    /// <summary>
    /// When open, this yields "h-full " plus the expand class for the chosen duration; when closed,
    /// only the collapse class. The trailing space here and the leading space in CardsWrapperClass
    /// keep the joined class names apart.
    /// </summary>
    private string CardsWrapperHeightClass =>
        AssetBalanceReportState.Value.TroubleshootingSectionOpen
            ? "h-full " + ExpandAnimation[AnimationDuration]
            : CollapseAnimation[AnimationDuration];
}

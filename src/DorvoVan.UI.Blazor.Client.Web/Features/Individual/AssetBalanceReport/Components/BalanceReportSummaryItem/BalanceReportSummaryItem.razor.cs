/*
 * Draws one summary card of the asset balance report: an icon, a title with a help tooltip, and
 * the figure followed by the asset's ticker. SummaryValue.Type picks the wording and icon for a
 * global balance, a balance on the selected account, or a balance with known cost basis. Any other
 * type yields empty text and the wallet icon. The asset comes from the report's selected asset id
 * resolved through the assets state, and the account name from the accounts state. The figure is
 * formatted with the individual's culture and replaced by a skeleton while SummaryValueLoading is
 * Loading.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Enums;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Models;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Components.BalanceReportSummaryItem;

public class BalanceReportSummaryItem : ComponentBase
{
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
    [Inject] public required IState<AssetsState> AssetsState { get; set; }
    [Inject] public required IStateLoader<AssetBalanceReportState> AssetBalanceReportState { get; set; }
    [Inject] public required IStateLoader<AccountsState> AccountsState { get; set; }
    [Parameter] public required AssetBalanceSummaryValue SummaryValue { get; set; }
    [Parameter] public LoadingValue? SummaryValueLoading { get; set; }

    /// <summary>
    /// This is null when the selected id is not in the assets state. Interpolating a null ticker
    /// yields an empty string, so titles lose the ticker instead of failing.
    /// </summary>
    private Asset? Asset => AssetsState.Value.GetAsset(AssetBalanceReportState.Value.SelectedAssetId);

    /// <summary>
    /// This is null when no account is selected or the id is missing from Accounts. The platform
    /// title then reads "Calculated ABC Balance ()" for a ticker ABC.
    /// </summary>
    private Account? SelectedPlatformAccount => AssetBalanceReportState.Value.SelectedAccountId.HasValue &&
                                                AccountsState.Value.Accounts.TryGetValue(AssetBalanceReportState.Value.SelectedAccountId.Value, out var account)
        ? account
        : null;

    /// <summary>
    /// For a ticker ABC, GlobalBalance gives "Calculated ABC Balance (Global)" and CostBasisBalance
    /// gives "ABC with known cost basis".
    /// </summary>
    private string Title =>
        SummaryValue.Type switch
        {
            AssetBalanceOverviewType.GlobalBalance => $"Calculated {Asset?.TickerSymbol} Balance (Global)",
            AssetBalanceOverviewType.PlatformBalance => $"Calculated {Asset?.TickerSymbol} Balance ({SelectedPlatformAccount?.Name})",
            AssetBalanceOverviewType.CostBasisBalance => $"{Asset?.TickerSymbol} with known cost basis",
            _ => string.Empty
        };

    /// <summary>
    /// The tooltip wording follows the same three types as the title, and any other type shows an
    /// empty tooltip.
    /// </summary>
    private string TooltipText =>
        SummaryValue.Type switch
        {
            AssetBalanceOverviewType.GlobalBalance => $"Current balance of {Asset?.TickerSymbol} calculated from imported transactions across all wallets.",
            AssetBalanceOverviewType.PlatformBalance => $"Current balance of {Asset?.TickerSymbol} on ({SelectedPlatformAccount?.Name}) calculated from imported transactions.",
            AssetBalanceOverviewType.CostBasisBalance => $"Current balance of {Asset?.TickerSymbol} that has known cost basis information based on imported transactions across all wallets.",
            _ => string.Empty
        };

    /// <summary>
    /// Only the cost-basis card gets the calculator icon, and every other type, including unknown
    /// ones, gets the wallet icon.
    /// </summary>
    private IconType Icon => SummaryValue.Type == AssetBalanceOverviewType.CostBasisBalance
        ? IconType.Calculator
        : IconType.WalletBalance;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");

        __builder.AddAttribute(1, "class", "flex items-center bg-white border rounded px-6 py-3.5 gap-x-4");



        __builder.OpenElement(2, "div");

        __builder.AddAttribute(3, "class", "flex flex-shrink-0 items-center justify-center my-auto rounded-full overflow-hidden bg-gray-100 h-12 w-12 text-gray-700");
        __builder.OpenComponent<Icon>(4);

        __builder.AddComponentParameter(5, "Type", (object?) Icon);
        __builder.AddComponentParameter(6, "Class", "w-6 h-6");
        __builder.CloseComponent();

        __builder.CloseElement();



        __builder.AddMarkupContent(7, "\n    ");



        __builder.OpenElement(8, "div");



        __builder.OpenElement(9, "div");

        __builder.AddAttribute(10, "class", "mb-2 flex items-center text-lg font-normal text-gray-900 cursor-default");
        __builder.AddContent(11, Title);
        __builder.AddMarkupContent(12, "\n            ");



        __builder.OpenComponent<Tooltip>(13);

        __builder.AddComponentParameter(14, "Placement", (object?) Placement.Right);
        __builder.AddComponentParameter(15, "Content", (object?) TooltipText);
        __builder.AddComponentParameter(16, "WrapperClass", "ml-1 mb-0.5");
        // The tooltip wraps a small help icon, and hovering it shows TooltipText to the right of
        // the title.
        __builder.AddAttribute(17, "ChildContent", (RenderFragment) ((__builder2) =>
        {
            __builder2.OpenComponent<Icon>(18);

            __builder2.AddComponentParameter(19, "Type", IconType.HelpCircle);
            __builder2.AddComponentParameter(20, "Size", Size.xs);
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();

        __builder.CloseElement();



        // Only Loading shows the skeleton. A null or any other loading value renders the figure.
        if (SummaryValueLoading == LoadingValue.Loading)
        {
            __builder.OpenComponent<Skeleton>(21);

            __builder.AddComponentParameter(22, "Height", "h-3.5");
            __builder.AddComponentParameter(23, "Width", "w-24");
            __builder.CloseComponent();
        }

        else
        {
            __builder.OpenElement(24, "div");

            __builder.AddAttribute(25, "class", "text-xl font-semibold text-gray-950");

            // The format "#,0.########" groups thousands, keeps at least one integer digit and
            // shows up to eight decimals without trailing zeros. With an en-US culture, 1234.5
            // becomes "1,234.5" and 0.000000001 becomes "0". A null value renders nothing, leaving
            // only the ticker.
            __builder.AddContent(26, SummaryValue.Value?.ToString("#,0.########", IndividualState.Value.CultureInfo));
            __builder.AddContent(27, " ");
            // The ticker follows after a separate space, and it is empty when the asset cannot be
            // resolved.
            __builder.AddContent(28, Asset?.TickerSymbol);
            __builder.CloseElement();
        }



        __builder.CloseElement();



        __builder.CloseElement();
    }
}

/*
 * Shows a red warning icon linking to the asset balance report, with a tooltip saying the
 * calculated balance for the asset is negative. The message depends on which negative-balance
 * warning the holdings entry carries. The platform-level variant names the platform of the account
 * selected in the portfolio's asset holdings.
 */
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdown.Warnings;

public class NegativeBalanceWarning : AssetBreakdownWarningBase
{
    [Inject] public required IStateUtils StateUtils { get; set; }
    [Inject] public required IStateLoader<PortfolioState> PortfolioState { get; set; }

    /// <summary>
    /// Maps a holdings warning to tooltip text and returns null for any value other than the two
    /// negative-balance kinds. The platform name comes from the currently selected account, so the
    /// wording follows that selection. A null platform leaves the name blank in the interpolated
    /// text.
    /// </summary>
    private string? NegativeBalanceWarningMessage(AssetHoldingsWarning warning)
    {
        switch (warning)
        {
            case AssetHoldingsWarning.PlatformNegativeBalance:
                return
                    $"Based on your imported {StateUtils.GetPlatformForAccount(PortfolioState.Value.AssetHoldings.SelectedAccountId)?.Name} " +
                    $"transactions, you have a negative calculated {Context.Asset?.TickerSymbol} balance.";
            case AssetHoldingsWarning.AssetNegativeBalance:
                return $"Based on your imported transactions, you have a negative calculated " +
                       $"{Context.Asset?.TickerSymbol} balance.";
        }

        return null;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Tooltip>(0);
        builder.AddComponentParameter(1, "WrapperClass", "flex-shrink-0");
        builder.AddComponentParameter(2, "Placement", Placement.Top);
        builder.AddComponentParameter(3, "ContentRenderFragment", (RenderFragment)(content =>
        {
            content.OpenElement(4, "div");
            content.AddAttribute(5, "class", "w-[218px]");
            // Uses the first negative-balance warning in the entry's list. If none matches,
            // `FirstOrDefault` gives the enum's default value, which goes through the same switch.
            content.AddContent(6, NegativeBalanceWarningMessage(AssetHoldingsEntry.Warnings.FirstOrDefault(warning =>
                warning is AssetHoldingsWarning.AssetNegativeBalance or AssetHoldingsWarning.PlatformNegativeBalance)));
            content.AddMarkupContent(7, "\n");
            content.OpenComponent<TextLink>(8);
            content.AddComponentParameter(9, "class", "mt-3.5 md:mt-0");
            // The tooltip link and the icon link both lead to the balance report for the same
            // asset.
            content.AddComponentParameter(10, "Href", BalanceReportRoute(AssetHoldingsEntry.AssetId));
            content.AddComponentParameter(11, "ChildContent", (RenderFragment)(link =>
            {
                link.AddMarkupContent(12, "\nView transactions\n");
                link.OpenComponent<Icon>(13);
                link.AddComponentParameter(14, "Type", IconType.ArrowRight);
                link.AddComponentParameter(15, "Size", Size.Medium);
                link.CloseComponent();
            }));
            content.CloseComponent();
            content.CloseElement();
        }));
        builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<TextLink>(17);
            content.AddComponentParameter(18, "Class",
                "flex flex-row items-center justify-center rounded outline-none focus:outline-none w-5 h-5 !text-danger-400 !hover:text-danger:500 bg-danger-100 hover:bg-danger-200");
            content.AddComponentParameter(19, "Href", BalanceReportRoute(AssetHoldingsEntry.AssetId));
            content.AddComponentParameter(20, "ChildContent", (RenderFragment)(link =>
            {
                link.OpenComponent<Icon>(21);
                link.AddComponentParameter(22, "Type", IconType.ExclamationCircle);
                link.AddComponentParameter(23, "Size", Size.ExtraSmall);
                link.CloseComponent();
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}

/*
 * Holds the CSS class strings that the asset details markup uses, and picks a text colour for the
 * unrealized return.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Assets.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdown;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdown.Warnings;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdownTable;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Progress;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Modals.AssetBreakdownDetailsModal;

public partial class AssetBreakdownDetails : AssetBreakdownBase
{
    private const string TitleClasses = "shrink-0";
    private const string SectionClasses = "flex items-center text-lg font-medium text-gray-950 px-4 py-3";
    private const string ValueClasses = "grow text-end";
    private const string SectionContentClasses = "ml-auto flex items-center gap-x-2";

    /// <summary>
    /// When UnrealizedReturn is null, only ValueClasses is used and no colour class is added.
    /// Otherwise the value is cast to double, and the class that PercentTextColor returns for it is
    /// appended after a space.
    /// </summary>
    private string ReturnClasses => AssetHoldingsEntry.UnrealizedReturn is null
        ? ValueClasses
        : $"{ValueClasses} {PercentTextColor((double)AssetHoldingsEntry.UnrealizedReturn!)}";
}

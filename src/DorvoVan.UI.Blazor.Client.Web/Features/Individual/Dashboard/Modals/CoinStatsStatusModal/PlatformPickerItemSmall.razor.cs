/*
 * Small, non-interactive display tile for one platform. It carries a name, an optional icon, an
 * optional badge and an optional secondary icon. The caller's CSS classes are combined with fixed
 * layout and border styling.
 */
using DorvoVan.UI.Blazor.Components.Common.Badge;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.CoinStatsStatusModal;

public partial class PlatformPickerItemSmall : ComponentBase
{
    [Parameter]
    public string Class { get; set; } = null!;
    [Parameter]
    public string Name { get; set; } = null!;
    [Parameter]
    public string? Icon { get; set; }
    /// <summary>
    /// Unless the caller sets it, badges use the CustomPrimary display style.
    /// </summary>
    [Parameter] public DisplayType BadgeDisplayType { get; set; } = DisplayType.CustomPrimary;
    [Parameter]
    public string? BadgeText { get; set; }
    [Parameter]
    public IconType? SecondaryIcon { get; set; }
    /// <summary>
    /// Caller classes go first. If Class was never set, the null interpolates as an empty string.
    /// The result is full width on small screens and a fixed width from the md breakpoint up.
    /// </summary>
    private string WrapperClasses =>
        $@"{Class} w-full md:w-40 relative overflow-hidden p-2.5 group border rounded border-gray-200 border-primary-400 bg-gray-50 cursor-default";
}

/*
 * Renders an asset's icon through the shared asset icon component, adding a blockchain badge and a
 * tooltip naming the chain for assets that are not native, not NFTs and carry a blockchain id. The
 * private properties derive the image URLs and tooltip text from Asset and the disable flags.
 * BuildRenderTree either emits the icon alone or wraps that same icon in a Tooltip when the
 * tooltip is enabled and has text.
 */
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Common.AssetIcon;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Global.Assets.Models;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Assets.Components;

public class AssetIcon : Blazor.Components.Common.AssetIcon.AssetIcon
{
    /// <summary>
    /// Gates both the badge and the tooltip text; for example a native asset, or one with no
    /// BlockchainId, gets neither.
    /// </summary>
    private bool ShowSecondaryIcon =>
        Asset is not null &&
        !Asset.IsNative &&
        Asset.BlockchainId.HasValue &&
        !Asset.IsNft;

    private string? TooltipContent =>
        ShowSecondaryIcon
            ? $"{Asset?.DisplayName} on {Asset?.BlockchainId}"
            : null;

    private string? AssetImageUrl =>
        string.IsNullOrWhiteSpace(Asset?.LogoUrl)
            ? null
            : Asset.LogoUrl;

    /// <summary>
    /// DisableSecondaryIcon removes only the badge: the tooltip text depends on ShowSecondaryIcon
    /// alone, so it can still show.
    /// </summary>
    private string? BlockchainImageUrl =>
        ShowSecondaryIcon && !DisableSecondaryIcon && Asset?.BlockchainId is { } blockchainId
            ? blockchainId.GetIconUrl()
            : null;

    /// <summary>
    /// True whenever ShowSecondaryIcon is false, because TooltipContent is then null.
    /// </summary>
    private bool TooltipDisabled => DisableTooltip || TooltipContent is null;

    [Parameter] public Asset? Asset { get; set; }
    [Parameter] public bool DisableTooltip { get; set; }
    [Parameter] public bool DisableSecondaryIcon { get; set; }
    [Parameter] public Placement? Placement { get; set; } = DorvoVan.UI.Blazor.Components.Enums.Placement.Bottom;
    [Parameter] public string? TooltipClass { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Built once as a fragment so both branches below render the identical inner icon.
        RenderFragment assetIcon = iconBuilder =>
        {
            iconBuilder.OpenComponent<Blazor.Components.Common.AssetIcon.AssetIcon>(0);
            iconBuilder.AddComponentParameter(1, "WrapperClass", WrapperClass);
            iconBuilder.AddComponentParameter(2, "PrimaryIconClass", PrimaryIconClass);
            iconBuilder.AddComponentParameter(3, "SecondaryIconClass", SecondaryIconClass);
            iconBuilder.AddComponentParameter(4, "ImageUrl", AssetImageUrl);
            iconBuilder.AddComponentParameter(5, "SecondaryImageUrl", BlockchainImageUrl);
            iconBuilder.CloseComponent();
        };

        if (TooltipDisabled)
        {
            __builder.AddContent(6, assetIcon);
            return;
        }

        __builder.OpenComponent<Tooltip>(7);
        __builder.AddComponentParameter(8, "Content", TooltipContent);
        __builder.AddComponentParameter(9, "Placement", Placement);
        // Always false at this point, since the disabled case has already returned above.
        __builder.AddComponentParameter(10, "Disabled", TooltipDisabled);
        __builder.AddComponentParameter(11, "Class", TooltipClass);
        __builder.AddComponentParameter(12, "WrapperClass", "pointer-events-auto");
        __builder.AddAttribute(13, "ChildContent", (RenderFragment)(childBuilder =>
        {
            childBuilder.AddContent(14, assetIcon);
        }));
        __builder.CloseComponent();
    }
}

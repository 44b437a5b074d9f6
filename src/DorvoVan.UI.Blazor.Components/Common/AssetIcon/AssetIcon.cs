/*
 * Shows a round asset image, with an optional small secondary image laid over it near the top. An
 * Icon stands in when a URL is empty or when the browser reports that the image failed to load.
 * Each img carries an onerror handler that records the failure in a per-image flag and re-renders,
 * and BuildRenderTree then swaps that image for the fallback icon. The two images fail
 * independently, so one can show while the other falls back.
 */
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Components.Common.AssetIcon;

public class AssetIcon : CLComponentBase
{
    [Parameter]
    public string? ImageUrl { get; set; }

    [Parameter]
    public string? SecondaryImageUrl { get; set; }

    [Parameter]
    public string? WrapperClass { get; set; }

    [Parameter]
    public string? PrimaryIconClass { get; set; }

    [Parameter]
    public string? SecondaryIconClass { get; set; }

    /// <summary>
    /// Set by the primary img's error event; while it is true, the primary slot renders the
    /// fallback icon instead of the img.
    /// </summary>
    private bool _primaryImageLoadFailed = false;

    private bool _secondaryImageLoadFailed = false;

    private const string SecondaryIconWrapperClass =
        "absolute w-full flex flex-shrink-0 items-center left-3 -top-1.5 -space-x-1.5";

    /// <summary>
    /// Runs from the onerror handlers. The flag changes outside a parameter update, so a render has
    /// to be queued explicitly through InvokeAsync.
    /// </summary>
    private void HandleImageLoadFailed(bool isPrimary)
    {
        if (isPrimary)
        {
            _primaryImageLoadFailed = true;
        }
        else
        {
            _secondaryImageLoadFailed = true;
        }

        InvokeAsync(StateHasChanged);
    }

    private string WrapperClasses => $"{Class} {WrapperClass} relative rounded-full flex justify-center items-center shrink-0";

    private string PrimaryIconClasses => $"{PrimaryIconClass} absolute h-full w-full rounded-full border-white bg-gray-100";

    private string SecondaryIconClasses => $"{SecondaryIconClass} w-3.5 h-3.5 rounded-full border border-white bg-gray-100 flex-shrink-0";

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Both slots use this fragment, so a missing or failed image shows the same medium
        // asset-fallback icon in either place.
        RenderFragment fallBackIcon = (RenderTreeBuilder __builder2) =>
        {
            __builder2.OpenComponent<Icon.Icon>(0);
            __builder2.AddAttribute(1, "Type", IconType.AssetFallback);
            __builder2.AddAttribute(2, "Size", Size.Medium);
            __builder2.CloseComponent();
        };

        #pragma warning disable 1998
        __builder.OpenElement(3, "div");
        __builder.AddAttribute(4, "class", WrapperClasses);
        // An empty primary URL goes straight to the fallback icon. The secondary slot, by
        // contrast, is left out entirely when its URL is empty.
        if (!string.IsNullOrEmpty(ImageUrl))
        {
            if (_primaryImageLoadFailed)
            {
                __builder.AddContent(5, fallBackIcon);
            }
            else
            {
                __builder.OpenElement(6, "img");
                __builder.AddAttribute(7, "class", PrimaryIconClasses);
                __builder.AddAttribute(8, "src", ImageUrl);
                __builder.AddAttribute(9, "alt");
                __builder.AddAttribute(10, "onerror", new Action(() => HandleImageLoadFailed(true)));
                __builder.CloseElement();
            }
        }
        else
        {
            __builder.AddContent(11, fallBackIcon);
        }
        if (!string.IsNullOrEmpty(SecondaryImageUrl))
        {
            // This row is absolutely positioned and offset inside the relative wrapper, so the
            // secondary image overlays the primary one.
            __builder.OpenElement(12, "div");
            __builder.AddAttribute(13, "class", SecondaryIconWrapperClass);
            if (_secondaryImageLoadFailed)
            {
                __builder.AddContent(14, fallBackIcon);
            }
            else
            {
                __builder.OpenElement(15, "img");
                __builder.AddAttribute(16, "src", SecondaryImageUrl);
                __builder.AddAttribute(17, "class", SecondaryIconClasses);
                __builder.AddAttribute(18, "alt");
                __builder.AddAttribute(19, "onerror", new Action(() => HandleImageLoadFailed(false)));
                __builder.CloseElement();
            }
            __builder.CloseElement();
        }
        __builder.CloseElement();
        #pragma warning restore 1998
    }
}

/*
 * Renders up to three round asset images overlapping horizontally, replacing the third with a "+N"
 * badge when the list is longer.
 */
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Items;

public class HorizontalOverlayImageItem : IGraphicItem
{
    public List<string>? IconUrlList { get; init; }

    /// <summary>
    /// True only for more than three URLs; a null list compares as false.
    /// </summary>
    private bool ShowPlusIcon => IconUrlList?.Count > 3;

    /// <summary>
    /// With the badge shown, two images plus the badge keep the row at three circles; for example,
    /// five URLs give two images and "+3".
    /// </summary>
    private int MaxAssets => ShowPlusIcon ? 2 : 3;

    private IEnumerable<string?> DisplayAssets => IconUrlList!.Take(MaxAssets);

    private int? ExtraCount => IconUrlList!.Count - MaxAssets;

    #region CSS

    private string ContainerClass => "flex flex-shrink-0 items-center -space-x-2";
    private string RoundedCircleClass => "w-5 h-5 bg-gray-200 rounded-full";
    private string PlusIconClass => $"flex items-center justify-center text-gray-700 text-sm {RoundedCircleClass}";

    #endregion

    public int Draw(RenderTreeBuilder builder, int sequence)
    {
        // A null or empty list emits no markup and returns the sequence untouched.
        if (IconUrlList == null || !IconUrlList.Any()) return sequence;

        builder.OpenElement(sequence++, "div");
        builder.AddAttribute(sequence++, "class", ContainerClass);

        foreach (var asset in DisplayAssets)
        {
            builder.OpenElement(sequence++, "img");
            builder.AddAttribute(sequence++, "class", RoundedCircleClass);

            // A null entry still yields an empty grey circle, only without src.
            if (asset is not null) builder.AddAttribute(sequence++, "src", asset);

            builder.CloseElement();
        }

        if (ShowPlusIcon)
        {
            builder.OpenElement(sequence++, "div");
            builder.AddAttribute(sequence++, "class", PlusIconClass);
            builder.AddContent(sequence++, $"+{ExtraCount}");
            builder.CloseElement();
        }

        builder.CloseElement();
        return sequence;
    }
}

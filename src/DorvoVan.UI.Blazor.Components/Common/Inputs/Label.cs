/*
 * Renders a label element whose classes join the caller's Class, fixed flex and typography
 * classes, and a text size chosen from Size. The child content comes first, followed by an
 * optional muted hint span.
 */
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Components.Common.Inputs;

public class Label : CLComponentBase, IDisplayType, ISize, IDisabled
{
    #region UI Attributes

    [Parameter]
    public DisplayType? DisplayType { get; set; } = DorvoVan.UI.Common.Enums.DisplayType.Regular;

    [Parameter]
    public Size? Size { get; set; } = Enums.Size.Medium;

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public string? Hint { get; set; }

    [Parameter]
    public bool Disabled { get; set; } = false;
    #endregion

    private string Classes => $"{Class} {CommonClass} {SizeClass}";

    private string CommonClass => "flex items-center font-medium text-gray-800";

    /// <summary>
    /// Large, Medium and Small each map to one text size; any other value, including null, adds no
    /// size class.
    /// </summary>
    private string? SizeClass => Size switch
    {
        Enums.Size.Large => $"text-md",
        Enums.Size.Medium => $"text-base",
        Enums.Size.Small => $"text-sm",
        _ => null
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "label");
        builder.AddAttribute(1, "class", Classes);
        builder.AddContent(2, ChildContent);
        // The hint goes inside the label after the child content, so it shares the label's flex
        // row and alignment.
        if (Hint != null)
        {
            builder.OpenElement(3, "span");
            builder.AddAttribute(4, "class", "pl-1.5 text-gray-600");
            builder.AddContent(5, Hint);
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}

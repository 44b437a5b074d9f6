/*
 * Renders a single div whose class list is built from six overridable utility-class parameters, so
 * a caller can change the loader's size, colors, border, shape or animation independently.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Components.Common.Loaders;

public class BorderLoader: ComponentBase
{
    [Parameter] 
    public string Size { get; set; } = "w-16 h-16";
    
    [Parameter]
    public string BorderWidth { get; set; } = "border-3";
    
    [Parameter]
    public string BorderRadius { get; set; } = "rounded-full";
    
    [Parameter]
    public string Animation { get; set; } = "animate-rotate-border";
    
    [Parameter]
    public string BorderColor { get; set; } = "border-primary-300";
    
    [Parameter]
    public string TextColor { get; set; } = "text-primary-300";

    private string Classes => $"{Size} {BorderClasses} {TextColor} {Animation} absolute bg-transparent";
    /// <summary>
    /// Only the top and left borders keep a color, because the right and bottom ones are
    /// transparent; on a round element this leaves a partial ring, which makes the rotation
    /// visible.
    /// </summary>
    private string BorderClasses => $"{BorderWidth} {BorderColor} {BorderRadius} border-solid border-r-transparent border-b-transparent";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Classes);
        builder.CloseElement();
    }
}

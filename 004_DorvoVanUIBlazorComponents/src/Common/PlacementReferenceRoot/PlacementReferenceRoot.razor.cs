using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Components.Common.PlacementReferenceRoot;

/// <summary>
/// Wraps content in a div and cascades that div's ElementReference under Name, so descendants can
/// position pop-ups against it.
/// </summary>
public class PlacementReferenceRoot : Base.CLComponentBase
{
    [Parameter]
    public string Name { get; set; } = nameof(PlacementReferenceRoot);

    public ElementReference Ref { get; private set; }

    [Parameter]
    public required RenderFragment ChildContent { get; set; }

    [Parameter]
    public bool IsFixed { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Class);
        // Ref is filled only after the element is rendered, so on the first render the cascaded
        // value is still the default reference.
        builder.AddElementReferenceCapture(2, value => Ref = value);

        builder.OpenComponent<CascadingValue<ElementReference>>(3);
        builder.AddComponentParameter(4, "Name", Name);
        builder.AddComponentParameter(5, "Value", Ref);
        // With IsFixed set, descendants see only the value from the first render, which is the
        // default reference captured before the element existed.
        builder.AddComponentParameter(6, "IsFixed", IsFixed);
        builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(contentBuilder => contentBuilder.AddContent(8, ChildContent)));
        builder.CloseComponent();

        builder.CloseElement();
    }
}

/*
 * Wraps its content in a div and cascades that div's ElementReference to descendants under the
 * given Name. The reference is captured only after a render, so the first render cascades a
 * default reference. OnAfterRender then forces a second render that passes the captured one.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Components.Common.PlacementReferenceRoot;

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
        // Ref is assigned by this capture after the render completes, not while BuildRenderTree
        // runs.
        builder.AddElementReferenceCapture(2, value => Ref = value);

        builder.OpenComponent<CascadingValue<ElementReference>>(3);
        if (IsFixed)
        {
            builder.SetKey(Ref.Id);
        }
        builder.AddComponentParameter(4, "Name", Name);
        builder.AddComponentParameter(5, "Value", Ref);
        // With IsFixed set, the cascading value is keyed by the reference, so it is recreated once
        // the element has been captured and descendants see the real reference.
        builder.AddComponentParameter(6, "IsFixed", IsFixed);
        builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(contentBuilder => contentBuilder.AddContent(8, ChildContent)));
        builder.CloseComponent();

        builder.CloseElement();
    }

    protected override void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);
        if (firstRender)
        {
            // Without this re-render, descendants would keep the default reference from the first
            // render.
            StateHasChanged();
        }
    }
}

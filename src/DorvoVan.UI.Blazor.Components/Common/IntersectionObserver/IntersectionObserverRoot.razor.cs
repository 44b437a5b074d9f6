using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Components.Common.IntersectionObserver;

/// <summary>
/// Container that scopes IntersectionObserver children. It cascades itself, so observers can read
/// its element reference and RootMargin.
/// </summary>
public class IntersectionObserverRoot: ComponentBase
{
    /// <summary>
    /// Filled only after render, so children can use it in OnAfterRenderAsync and not earlier.
    /// </summary>
    public ElementReference _ref;

    /// <summary>
    /// Provide class names to apply to the root element, which just contains any child components.
    /// </summary>
    [Parameter]
    public string Class { get; set; }
    
    /// <summary>
    /// Here, you can provide any number of attributes to add to the root element, with the only constraint
    /// being that the names must be valid attribute names.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public IDictionary<string, object> Attributes { get; set; }
    
    /// <summary>
    /// If your root has scrollable overflow, you may want to adjust the root margin to include
    /// only visible elements in the viewport. This is a comma-separated list of values corresponding to the CSS style
    /// for "margin": this is "top, right, bottom, left", with the values being in pixels or
    /// parent percentage -- so 0px 0px 0px 0px is the default.
    /// </summary>
    [Parameter]
    public string RootMargin { get; set; } = "0px 0px 0px 0px";
    
    /// <summary>
    /// The <see cref="IntersectionObserver"/> components to be contained in this <see cref="IntersectionObserverRoot"/>
    /// </summary>
    [Parameter]
    public required RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Class);
        // Added after "class", so a "class" entry in Attributes overrides the Class parameter.
        builder.AddMultipleAttributes(2, Attributes);
        builder.AddElementReferenceCapture(3, value => _ref = value);
        builder.OpenComponent<CascadingValue<IntersectionObserverRoot>>(4);
        builder.AddComponentParameter(5, "Value", this);
        // IsFixed means children never get change notifications. A changed RootMargin does not
        // reach observers that already exist.
        builder.AddComponentParameter(6, "IsFixed", true);
        builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(content => content.AddContent(8, ChildContent)));
        builder.CloseComponent();
        builder.CloseElement();
    }
}

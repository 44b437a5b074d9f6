/*
 * Renders one secondary-style toggle button labelled Outflows. The button is lit only when
 * Outflows is true. A click sends the current Outflows value through the OnToggled callback, which
 * this class declares itself because it derives from ComponentBase.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using UI.Blazor.Components.Abstractions;
using UI.Blazor.Components.Common.Buttons;
using UI.Common.Enums;

public class OutflowsFilter : ComponentBase
{
    [Parameter]
    public EventCallback<bool?> OnToggled { get; set; }

    [Parameter]
    public bool? Outflows { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<ToggleButton>(0);
        __builder.AddComponentParameter(1, "Toggled", (object)(bool)(Outflows.HasValue && Outflows.GetValueOrDefault()));
        // The lambda reads Outflows when the click happens, so the parent receives whatever value
        // it last passed in, possibly null, and the button itself never flips it.
        __builder.AddComponentParameter(2, "OnToggle", (object)EventCallback.Factory.Create<ToggleEvent<string>>((object)this, () => OnToggled.InvokeAsync(Outflows)));
        __builder.AddComponentParameter(3, "DisplayType", (object)(DisplayType?)DisplayType.SecondaryButton);
        __builder.AddAttribute(4, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.AddContent(5, "Outflows");
        }));
        // Keying the button by its filter name keeps it matched across re-renders when the
        // surrounding list of filters changes; duplicate sibling keys make Blazor throw.
        __builder.SetKey((object)"Outflows");
        __builder.CloseComponent();
    }
}

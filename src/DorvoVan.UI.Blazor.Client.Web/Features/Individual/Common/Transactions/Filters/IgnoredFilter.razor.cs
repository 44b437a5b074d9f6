/*
 * Renders one secondary-style toggle button labelled Ignored. The button is lit only when the
 * Ignored parameter is true, so null and false look the same. A click hands the current Ignored
 * value to the inherited OnToggled callback and leaves the parent to decide the new value.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using UI.Blazor.Components.Abstractions;
using UI.Blazor.Components.Common.Buttons;
using UI.Common.Enums;

public class IgnoredFilter : TypeFilterBase<bool?>
{
    [Parameter]
    public bool? Ignored { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<ToggleButton>(0);
        __builder.AddComponentParameter(1, "Toggled", (object)(bool)(Ignored.HasValue && Ignored.GetValueOrDefault()));
        __builder.AddComponentParameter(2, "OnToggle", (object)EventCallback.Factory.Create<ToggleEvent<string>>((object)this, () => OnToggled.InvokeAsync(Ignored)));
        __builder.AddComponentParameter(3, "DisplayType", (object)(DisplayType?)DisplayType.SecondaryButton);
        __builder.AddAttribute(4, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.AddContent(5, "Ignored");
        }));
        // Keys the button as Ignored so the render diff keeps it distinct from the NotIgnored and
        // other filter buttons; Blazor throws if siblings share a key.
        __builder.SetKey((object)"Ignored");
        __builder.CloseComponent();
    }
}

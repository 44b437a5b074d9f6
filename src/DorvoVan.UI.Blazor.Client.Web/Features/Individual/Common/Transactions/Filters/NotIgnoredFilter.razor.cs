/*
 * Renders one secondary-style toggle button labelled Not Ignored. The button is lit only when
 * NotIgnored is true. A click forwards the current NotIgnored value through the inherited
 * OnToggled callback, so the parent decides the new value and passes it back.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using UI.Blazor.Components.Abstractions;
using UI.Blazor.Components.Common.Buttons;
using UI.Common.Enums;

public class NotIgnoredFilter : TypeFilterBase<bool?>
{
    [Parameter]
    public bool? NotIgnored { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<ToggleButton>(0);
        // For example, NotIgnored = false gives HasValue true but GetValueOrDefault false, so the
        // button renders untoggled, the same as for null.
        __builder.AddComponentParameter(1, "Toggled", (object)(bool)(NotIgnored.HasValue && NotIgnored.GetValueOrDefault()));
        __builder.AddComponentParameter(2, "OnToggle", (object)EventCallback.Factory.Create<ToggleEvent<string>>((object)this, () => OnToggled.InvokeAsync(NotIgnored)));
        __builder.AddComponentParameter(3, "DisplayType", (object)(DisplayType?)DisplayType.SecondaryButton);
        __builder.AddAttribute(4, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.AddMarkupContent(5, "\n    Not Ignored\n");
        }));
        __builder.SetKey((object)"NotIgnored");
        __builder.CloseComponent();
    }
}

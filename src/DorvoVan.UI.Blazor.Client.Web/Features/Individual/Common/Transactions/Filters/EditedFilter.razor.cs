/*
 * Renders one secondary-style toggle button labelled Edited. The button shows whether the Edited
 * parameter is true. A click reports the parameter's current value, unchanged, through the
 * inherited OnToggled callback, so the parent decides what the next value is.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using UI.Blazor.Components.Abstractions;
using UI.Blazor.Components.Common.Buttons;
using UI.Common.Enums;

public class EditedFilter : TypeFilterBase<bool?>
{
    [Parameter]
    public bool? Edited { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<ToggleButton>(0);
        // Only true lights the button: null and false both render it off. For example, Edited =
        // null makes HasValue false, so Toggled is false.
        __builder.AddComponentParameter(1, "Toggled", (object)(bool)(Edited.HasValue && Edited.GetValueOrDefault()));
        __builder.AddComponentParameter(2, "OnToggle", (object)EventCallback.Factory.Create<ToggleEvent<string>>((object)this, () => OnToggled.InvokeAsync(Edited)));
        __builder.AddComponentParameter(3, "DisplayType", (object)(DisplayType?)DisplayType.SecondaryButton);
        __builder.AddAttribute(4, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.AddContent(5, "Edited");
        }));
        __builder.SetKey((object)"Edited");
        __builder.CloseComponent();
    }
}

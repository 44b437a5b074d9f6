/*
 * Renders one secondary-style toggle button labelled With Notes. The button is lit only when
 * HasNotes is true. A click passes the current HasNotes value, not a flipped one, to the inherited
 * OnToggled callback, so the parent owns the state change.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using UI.Blazor.Components.Abstractions;
using UI.Blazor.Components.Common.Buttons;
using UI.Common.Enums;

public class HasNotesFilter : TypeFilterBase<bool?>
{
    [Parameter]
    public bool? HasNotes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<ToggleButton>(0);
        __builder.AddComponentParameter(1, "Toggled", (object)(bool)(HasNotes.HasValue && HasNotes.GetValueOrDefault()));
        __builder.AddComponentParameter(2, "OnToggle", (object)EventCallback.Factory.Create<ToggleEvent<string>>((object)this, () => OnToggled.InvokeAsync(HasNotes)));
        __builder.AddComponentParameter(3, "DisplayType", (object)(DisplayType?)DisplayType.SecondaryButton);
        __builder.AddAttribute(4, "ChildContent", (RenderFragment)(__builder2 =>
        {
            // AddMarkupContent writes the newlines and indentation as raw markup around the label;
            // the browser collapses that whitespace when it displays the text.
            __builder2.AddMarkupContent(5, "\n    With Notes\n");
        }));
        // The key keeps this button's identity stable as sibling filters come and go; Blazor
        // throws if two siblings share a key.
        __builder.SetKey((object)"HasNotes");
        __builder.CloseComponent();
    }
}

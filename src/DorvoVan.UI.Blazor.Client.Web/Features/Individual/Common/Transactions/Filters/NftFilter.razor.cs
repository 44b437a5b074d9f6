/*
 * Renders one secondary-style toggle button labelled NFT. The button is lit only when the Nft
 * parameter is true. A click passes the current Nft value to the inherited OnToggled callback,
 * leaving the parent to work out and feed back the new value.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using UI.Blazor.Components.Abstractions;
using UI.Blazor.Components.Common.Buttons;
using UI.Common.Enums;

public class NftFilter : TypeFilterBase<bool?>
{
    [Parameter]
    public bool? Nft { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<ToggleButton>(0);
        // For example, Nft = true gives HasValue true and GetValueOrDefault true, so Toggled is
        // true; null or false gives false.
        __builder.AddComponentParameter(1, "Toggled", (object)(bool)(Nft.HasValue && Nft.GetValueOrDefault()));
        __builder.AddComponentParameter(2, "OnToggle", (object)EventCallback.Factory.Create<ToggleEvent<string>>((object)this, () => OnToggled.InvokeAsync(Nft)));
        __builder.AddComponentParameter(3, "DisplayType", (object)(DisplayType?)DisplayType.SecondaryButton);
        __builder.AddAttribute(4, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.AddMarkupContent(5, "\n    NFT\n");
        }));
        __builder.SetKey((object)"Nft");
        __builder.CloseComponent();
    }
}

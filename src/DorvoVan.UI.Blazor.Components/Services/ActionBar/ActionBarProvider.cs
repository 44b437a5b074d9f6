/*
 * Renders one ActionBar component per distinct service item inside a fixed, bottom-centred
 * container, and re-renders whenever the service raises ActionBarUpdated.
 */
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Models;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Components.Services.ActionBar;

public class ActionBarProvider : CLComponentBase, IDisposable
{
    /// <summary>
    /// DistinctBy keeps the first item for each Id, so an item listed twice in the service renders
    /// only once.
    /// </summary>
    IEnumerable<ActionBarItem> Items => ActionBarService.ReadableItems.DistinctBy(o => o.Id);

    [Inject] required public IActionBarService ActionBarService { get; set; }

    void OnSnackbarUpdated()
    {
        // InvokeAsync runs StateHasChanged through the component's dispatcher, which is required
        // when it is called from outside the render cycle.
        InvokeAsync(StateHasChanged);
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        ActionBarService.ActionBarUpdated += this.OnSnackbarUpdated;
    }

    public void Dispose()
    {
        // Unsubscribing stops the service from holding this component and re-rendering it after it
        // has been removed.
        ActionBarService.ActionBarUpdated -= this.OnSnackbarUpdated;
    }

    private string Classes => $"fixed bottom-7 left-1/2 z-140 transform -translate-x-1/2 space-y-2 {Class}";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Classes);

        foreach (var item in Items)
        {
            builder.OpenComponent<global::DorvoVan.UI.Blazor.Components.Common.ActionBar.ActionBar>(2);
            builder.AddComponentParameter(3, "Item", (FloatingBarItem)item);
            builder.AddComponentParameter(4, "FixedWidth", item.FixedWidth);
            // Keying by Id keeps each ActionBar instance matched to its item when items are added
            // or removed around it.
            builder.SetKey(item.Id);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }
}

/*
 * Hosts the snackbar stack: a fixed, bottom-positioned grid that renders one SnackbarNotification
 * per item in the injected service's ReadableItems. It subscribes to SnackbarUpdated on
 * initialisation and re-renders on each notification. Dispose unsubscribes, so the service's event
 * no longer refers to this component.
 */
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Components.Common.Snackbar;

public class SnackbarProvider : CLComponentBase, IDisposable
{
    [Inject]
    private ISnackbarService? SnackbarService { get; set; }
    private IEnumerable<SnackbarItem>? Items => SnackbarService?.ReadableItems;

    protected override void OnInitialized()
    {
        base.OnInitialized();
        if (SnackbarService is not null)
        {
            SnackbarService.SnackbarUpdated += OnSnackbarUpdated;
        }
    }

    private void OnSnackbarUpdated()
    {
        // InvokeAsync runs StateHasChanged on the renderer's dispatcher, whichever thread raised
        // the event.
        InvokeAsync(StateHasChanged);
    }

    public void Dispose()
    {
        if (SnackbarService is not null)
        {
            SnackbarService.SnackbarUpdated -= OnSnackbarUpdated;
        }
    }

    private string Classes => "w-screen grid justify-items-center pointer-events-none " +
                              "fixed bottom-7 z-150 transform space-y-2 " +
                              Class;

#pragma warning restore 1998
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
#pragma warning restore 1998
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", Classes);
        if (Items is not null)
        {
            foreach (var item in Items)
            {
                __builder.OpenComponent<SnackbarNotification>(2);
                __builder.AddComponentParameter(3, "Item", item);
                __builder.AddComponentParameter(4, "FixedWidth", item.FixedWidth);
                __builder.AddAttribute(5, "ChildContent", (RenderFragment)((__builder2) => {
#pragma warning disable 1998
                    // Content takes precedence over Message when both are set.
                    __builder2.AddContent(6, item.Content != null ? (object)item.Content : item.Message);
#pragma warning restore 1998
                }));
                // Keying on the item lets the diff keep each notification's component instance as
                // items are added or removed.
                __builder.SetKey(item);
                __builder.CloseComponent();
            }
        }
        __builder.CloseElement();
    }
#pragma warning restore 1998
}

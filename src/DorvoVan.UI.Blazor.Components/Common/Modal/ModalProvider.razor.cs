/*
 * Hosts whatever modal the injected service currently references, rendering it inside a div and
 * rerendering whenever the service raises OnModalShow or OnModalClose. After the first render it
 * registers a browser popstate listener through JS interop that calls HandlePopStateEvent. That
 * callback closes every open modal one by one, so back/forward navigation dismisses them. Dispose
 * releases the interop reference and detaches both service handlers.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.Common.Extensions;

namespace DorvoVan.UI.Blazor.Components.Common.Modal;

public class ModalProvider : CLComponentBase, IDisposable
{
    private DotNetObjectReference<ModalProvider>? _dotNetObjRef;

    #region Injections

    [Inject]
    private IModalService? ModalService { get; set; }

    [Inject]
    private IJSRuntimeService? JsRuntime { get; set; }

    #endregion

    #region Properties

    private IModalReference? ModalReference => ModalService?.ModalReference;
    
    #endregion

    #region Event Handling
    /// <summary>
    /// Acts only when the reference passed back is the one this instance created, so a callback
    /// tied to another provider does nothing.
    /// </summary>
    [JSInvokable]
    public async Task HandlePopStateEvent(DotNetObjectReference<ModalProvider> dotNetObjRef)
    {
        if (dotNetObjRef == _dotNetObjRef)
        {
            if (ModalService?.ModalReferenceCount > 0)
            {
                await CloseAllModals();
            }
        }
    }
    #endregion

    #region Private Helpers

    /// <summary>
    /// Awaits each close before checking the count again, until it reaches zero. The popstate path
    /// passes the default false.
    /// </summary>
    private async Task CloseAllModals(bool handleOnClose = false)
    {
        while (ModalService?.ModalReferenceCount > 0)
        {
            await ModalService.Close(handleOnClose);
        }
    }

    private async Task AddPopStateEventListener()
    {
        _dotNetObjRef = DotNetObjectReference.Create(this);

        if (_dotNetObjRef is not null)
        {
            await JsRuntime.AddPopStateEventListener(_dotNetObjRef, nameof(HandlePopStateEvent));
        }
    }

    /// <summary>
    /// InvokeAsync moves StateHasChanged onto the renderer's dispatcher, which matters when the
    /// service raises its events from another thread.
    /// </summary>
    private void Rerender()
    {
        InvokeAsync(StateHasChanged);
    }

    #endregion

    #region Lifecycle Methods

    protected override void OnInitialized()
    {
        base.OnInitialized();

        if (ModalService is null)
        {
            return;
        }

        ModalService.OnModalShow += Rerender;
        ModalService.OnModalClose += Rerender;
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);

        // JS interop is unavailable until the component has rendered, so the listener is
        // registered once, on the first render only.
        if (firstRender)
        {
            await AddPopStateEventListener();
        }
    }

    /// <summary>
    /// Dispose of the Modal Provider component and unsubscribe from events.
    /// </summary>
    public void Dispose()
    {
        // Releasing the reference stops the browser from calling back into a disposed provider.
        _dotNetObjRef?.Dispose();

        if (ModalService is null)
        {
            return;
        }

        ModalService.OnModalShow -= Rerender;
        ModalService.OnModalClose -= Rerender;
    }

    #endregion

    #region Styling

    private string WrapperClasses => $"{Class ?? ""}";

    #endregion

    #region OnRender

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        #region Container

        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", 
            Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(WrapperClasses));
        // Only the current modal reference is rendered. With none, the div stays empty.
        if (ModalReference is not null)
        {
            __builder.AddContent(2, ModalReference.Render());
        }
        __builder.CloseElement();

        #endregion
    }

    #endregion
}

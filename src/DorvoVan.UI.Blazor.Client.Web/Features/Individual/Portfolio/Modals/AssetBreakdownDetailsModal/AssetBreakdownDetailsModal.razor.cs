/*
 * Shows one asset holding in a modal that closes with a true result, either through OnClose or on
 * a rightward swipe. After the first render it creates a .NET object reference. It then asks the
 * JS runtime service to watch the modal element for swipes, naming HandleSwipeEnd as the callback.
 * DisposeAsync releases that reference.
 */
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AccountBreakdownTable;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Modals.AssetBreakdownDetailsModal;

public partial class AssetBreakdownDetailsModal : ModalParametersBase<AssetBreakdownDetailsModalParameters, bool>, ISwipeable, IAsyncDisposable
{
    private Modal? _modal;

    /// <summary>
    /// Created in AddSwipeEventListener and handed to JavaScript so that it can call
    /// HandleSwipeEnd; DisposeAsync disposes it.
    /// </summary>
    private DotNetObjectReference<AssetBreakdownDetailsModal>? _dotNetObjRef;

    [Inject]
    public required IJSRuntimeService JSRuntime { get; set; }

    [Inject]
    public required Fluxor.IState<DorvoVan.UI.State.Features.Global.Assets.Store.AssetsState> AssetsState { get; set; }

    /// <summary>
    /// The header shows the asset's display name, or its id while the asset is not loaded.
    /// </summary>
    private string AssetName =>
        AssetsState.Value.GetAsset(Param.AssetHoldingsEntry.AssetId)?.DisplayName ?? Param.AssetHoldingsEntry.AssetId;

    [Parameter]
    public override AssetBreakdownDetailsModalParameters Param { get; set; }

    public override void OnClose()
    {
        SetResult(true);
    }
    
    public async Task AddSwipeEventListener()
    {
        _dotNetObjRef = DotNetObjectReference.Create(this);

        // If _modal is null or has no element reference, no listener is registered, though the
        // object reference has already been created.
        if (_modal?.ElementReference is not null && _dotNetObjRef is not null)
        {
            // HandleSwipeEnd is named through nameof, so renaming the method keeps the callback
            // name in step.
            await JSRuntime.AddSwipeEventListener(_modal.ElementReference, _dotNetObjRef, nameof(HandleSwipeEnd), 100);
        }
    }

    [JSInvokable]
    public Task HandleSwipeEnd(SwipeDirection swipeDirection)
    {
        // Swipes in any other direction are ignored.
        if (swipeDirection == SwipeDirection.Right)
        {
            OnClose();
        }

        return Task.CompletedTask;
    }
    
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);

        // Registering only on the first render avoids creating a new object reference and listener
        // each time the component re-renders.
        if (firstRender)
        {
            await AddSwipeEventListener();
        }
    }

    public ValueTask DisposeAsync()
    {
        _dotNetObjRef?.Dispose();
        GC.SuppressFinalize(this);

        return ValueTask.CompletedTask;
    }
}

/// <summary>
/// Parameters for <see cref="AssetBreakdownDetailsModal"/>
/// </summary>
public record AssetBreakdownDetailsModalParameters
{
    /// <summary>
    ///     The asset holding shown in the modal
    /// </summary>
    public required AssetHoldingsEntry AssetHoldingsEntry { get; init; }
}

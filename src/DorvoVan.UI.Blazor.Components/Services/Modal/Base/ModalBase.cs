/*
 * Base for modal components that return a result: SetResult completes GetResult's task once, later
 * calls return false, and Close asks ModalService to close its head modal.
 */
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;

using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Services.Modal.Base;

public abstract class ModalBase<TResult> : ComponentBase, IModal<TResult>
{
    private readonly TaskCompletionSource<TResult?> _taskCompletionSource = new();

    [Inject] private IModalService ModalService { get; set; }

    public ValueTask<bool> Close() => ModalService.Close();

    public bool SetResult(TResult? result) => _taskCompletionSource.TrySetResult(result);

    public Task<TResult?> GetResult() => _taskCompletionSource.Task;

    public abstract void OnClose();
}

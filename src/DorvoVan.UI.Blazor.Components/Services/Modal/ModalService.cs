/*
 * Keeps a first-in, first-out queue of modal references whose head is the modal being shown, and
 * notifies listeners through OnModalShow, OnModalDequeue and OnModalClose. Show enqueues a
 * reference, waits until the rendered modal sets its result, starts a background close and returns
 * that result. Close either forwards to the head modal's OnClose or removes the head after its
 * animation duration. Queue changes are guarded by one shared lock.
 */
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;

using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

using System.Diagnostics.CodeAnalysis;

namespace DorvoVan.UI.Blazor.Components.Services.Modal;

public class ModalService : IModalService, IDisposable
{
    private readonly object _lock = new object();
    private readonly ILogger<ModalService> _logger;

    private ModalOptions Options { get; }

    private Queue<IModalReference> ModalReferences { get; } = new Queue<IModalReference>();

    public event Action? OnModalShow;

    public event Action? OnModalClose;

    public event Action? OnModalDequeue;

    public int ModalReferenceCount
    {
        get => ModalReferences.Count;
    }

    /// <summary>
    /// The head of the queue, or null when the queue is empty; Close acts only on this reference.
    /// </summary>
    public IModalReference? ModalReference
    {
        get
        {
            lock (_lock)
            {
                return ModalReferenceCount == 0 ? null : ModalReferences.Peek();
            }
        }
    }

    public ModalService(IOptions<ModalOptions> options, ILogger<ModalService> logger)
    {
        this.Options = options.Value;
        _logger = logger;
    }

    /// <summary>
    /// Falls back to the injected default options when none are given. The await finishes only when
    /// the modal component calls SetResult.
    /// </summary>
    public async Task<TResult?> Show<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.All)] TModal, TResult>(ModalOptions? options = null) where TModal : ComponentBase, IModal<TResult>
    {
        var modalReference = ModalReference<TModal, TResult>.Create(options ?? Options);
        EnqueueModal(modalReference);
        var result = await modalReference.GetResultAsync();

        // Close runs fire-and-forget, so the result returns without waiting for the close
        // animation.
        _ = Task.Run(() => Close());

        return result;
    }

    /// <summary>
    /// Works like the parameterless Show, but the parameter reaches the modal as its Param
    /// attribute.
    /// </summary>
    public async Task<TResult?> Show<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.All)] TModal, TParam, TResult>(TParam parameter, ModalOptions? options = null)
        where TModal : ComponentBase, IModalParameters<TParam>, IModal<TResult>
        where TParam : class
    {
        var modalReference = ModalReference<TModal, TResult>.Create(parameter, options ?? Options);
        EnqueueModal(modalReference);
        var result = await modalReference.GetResultAsync();

        _ = Task.Run(() => Close());

        return result;
    }

    /// <summary>
    /// With handleOnClose true, only the head modal's OnClose runs and false is returned. Otherwise
    /// the head is dequeued, and the return value says whether that happened.
    /// </summary>
    public async ValueTask<bool> Close(bool handleOnClose = false)
    {
        var modalDequeued = false;

        var modalReference = ModalReference;

        if (modalReference is null)
        {
            return modalDequeued;
        }

        if (handleOnClose)
        {
            modalReference.OnClose();
        }
        else
        {
            modalDequeued = await DequeueModal(modalReference);
        }

        return modalDequeued;
    }

    public void Dispose()
    {
        ModalReferences.Clear();
    }

    /// <summary>
    /// OnModalShow fires outside the lock and only after the enqueue succeeded.
    /// </summary>
    private void EnqueueModal(IModalReference modalReference)
    {
        var eventShouldFire = false;
        try
        {
            lock (_lock)
            {
                ModalReferences.Enqueue(modalReference);
            }
            eventShouldFire = true;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to enqueue modal reference.");
        }
        finally
        {
            if (eventShouldFire)
            {
                OnModalShow?.Invoke();
            }
        }
    }

    private async ValueTask<bool> DequeueModal(IModalReference modalReference)
    {
        var modalDequeued = false;

        if (ModalReferenceCount == 0)
        {
            return modalDequeued;
        }

        // OnModalDequeue fires before the wait, while the modal is still at the head of the queue.
        OnModalDequeue?.Invoke();

        // The AnimationDuration enum value is used directly as a count of milliseconds.
        await Task.Delay((int)modalReference.Options.AnimationDuration);

        try
        {
            lock (_lock)
            {
                // Checked again after the delay because another close may have emptied the queue
                // or removed this modal meanwhile; if so nothing is dequeued and no close event fires.
                if (ModalReferenceCount == 0 || !ReferenceEquals(ModalReferences.Peek(), modalReference))
                {
                    return modalDequeued;
                }

                ModalReferences.Dequeue();
            }

            modalDequeued = true;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to dequeue modal reference.");
        }
        finally
        {
            // OnModalClose fires only when this call removed the modal.
            if (modalDequeued)
            {
                OnModalClose?.Invoke();
            }
        }

        return modalDequeued;
    }
}

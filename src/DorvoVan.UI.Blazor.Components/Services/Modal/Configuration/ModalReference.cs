/*
 * Links one queued modal to the component that renders it. Render emits TModal keyed by this
 * reference's Id, passes Param when present and captures the created instance. On capture, a
 * background task awaits the modal's own result and copies it into this reference's completion
 * source. GetResultAsync exposes that completion source to ModalService.Show.
 */
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;

using Microsoft.AspNetCore.Components;

using System.Diagnostics.CodeAnalysis;

namespace DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;

internal class ModalReference<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.All)] TModal, TResult> : IModalReference where TModal : IModal<TResult>, IComponent
{
    private readonly TaskCompletionSource<TResult?> _taskCompletionSource = new();

    private readonly object _lock = new object();

    private object? Param { get; }

    internal Task<TResult?> GetResultAsync() => _taskCompletionSource.Task;

    public Guid Id { get; }

    public ModalOptions Options { get; }

    private IModal<TResult>? _modal;

    private ModalReference(ModalOptions options, object? param)
    {
        this.Id = Guid.NewGuid();
        this.Options = options;
        this.Param = param;
    }

    internal static ModalReference<TModal, TResult> Create(ModalOptions options) => new (options, null);

    internal static ModalReference<TModal, TResult> Create<TParam>(TParam param, ModalOptions options) => new(options, param);

    public RenderFragment Render()
    {
        return (builder) =>
        {
            builder.OpenComponent<TModal>(0);

            if (this.Param is not null)
            {
                builder.AddAttribute(1, "Param", this.Param);
            }

            // The cast relies on the TModal constraint, which guarantees that the rendered
            // component implements IModal<TResult>.
            builder.AddComponentReferenceCapture(2, component => CaptureModalReference((IModal<TResult>)component));

            // Keying by Id makes each reference render its own component instance.
            builder.SetKey(this.Id);
            builder.CloseComponent();
        };
    }

    public void OnClose()
    {
        // Does nothing until a component has been captured.
        this._modal?.OnClose();
    }

    private void CaptureModalReference(IModal<TResult> modal)
    {
        lock (_lock)
        {
            this._modal = modal;

            _ = Task.Run(async () =>
            {
                var task = await _modal.GetResult();
                _taskCompletionSource.TrySetResult(task);
            });
        }
    }
}

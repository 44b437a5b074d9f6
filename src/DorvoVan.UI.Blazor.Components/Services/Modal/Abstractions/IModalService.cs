/*
 * Opens modals by component type, optionally passing one parameter, and returns a task for the
 * modal's typed result. It exposes the current reference and how many references are held. It
 * offers events for showing, closing and dequeuing, and Close takes a handleOnClose flag.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;

public interface IModalService
{
    IModalReference ModalReference { get; }

    int ModalReferenceCount { get; }

    event Action OnModalShow;

    event Action OnModalClose;

    event Action OnModalDequeue;

    Task<TResult> Show<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.All)] TModal, TResult>(
        ModalOptions options = null)
        where TModal : ComponentBase, IModal<TResult>;

    Task<TResult> Show<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.All)] TModal, TParam, TResult>(
        TParam parameter,
        ModalOptions options = null)
        where TModal : ComponentBase, IModalParameters<TParam>, IModal<TResult> where TParam : class;

    ValueTask<bool> Close(bool handleOnClose = false);
}

/*
 * An entry for one shown modal: its id, its options, the fragment that renders it, and a close
 * hook.
 */
using System;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;

public interface IModalReference
{
    Guid Id { get; }
    
    ModalOptions Options { get; }

    RenderFragment Render();

    void OnClose();
}

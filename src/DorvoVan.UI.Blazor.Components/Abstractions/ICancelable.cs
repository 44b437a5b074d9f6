/*
 * Lets a component report whether it can be cancelled and which mouse callback runs on cancel.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Abstractions;

public interface ICancelable
{
    bool Cancelable { get; }

    EventCallback<MouseEventArgs> OnCancel { get; }
}

/*
 * Event data pairing the new toggled state with the value it belongs to.
 */
using System;

namespace DorvoVan.UI.Blazor.Components.Abstractions;

public class ToggleEvent<T> : EventArgs
{
    public bool Toggled { get; set; }
    
    public T Value { get; set; }
}

/*
 * A toggle with a starting state that reports each change as a ToggleEvent<T>.
 */
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Abstractions;

public interface IToggled<T>
{
    bool Initial { get; }
    
    EventCallback<ToggleEvent<T>> OnToggle { get; }
}

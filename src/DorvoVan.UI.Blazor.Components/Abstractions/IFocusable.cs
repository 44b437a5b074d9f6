/*
 * Settable focus and blur callbacks, both receiving the browser's FocusEventArgs.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Abstractions;

public interface IFocusable
{
    EventCallback<FocusEventArgs> OnFocus { get; set; }
    
    EventCallback<FocusEventArgs> OnBlur { get; set; }
}

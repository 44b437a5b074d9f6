/*
 * Adds a mouse click callback on top of the disabled flag that every clickable component must also
 * report.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Abstractions;

public interface IClickable : IDisabled
{
    EventCallback<MouseEventArgs> OnClick { get; set; }
}

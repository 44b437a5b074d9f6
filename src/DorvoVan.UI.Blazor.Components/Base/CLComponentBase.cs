/*
 * Root component base that gives derived components an optional Class parameter for extra CSS
 * classes.
 */
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Base;

public abstract class CLComponentBase : ComponentBase
{
    [Parameter]
    public string? Class { get; set; }
}

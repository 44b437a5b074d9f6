/*
 * A component shown in the action bar, identified by a Guid and given typed parameters.
 */
using System;

namespace DorvoVan.UI.Blazor.Components.Services.ActionBar;

public interface IActionBarFragment<out TModel>
{
    Guid Id { get; }
    
    TModel Parameters { get; }
}

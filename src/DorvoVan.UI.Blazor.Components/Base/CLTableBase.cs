/*
 * Abstract base holding a table's header fragment and the CSS class strings for the table, header,
 * header row, body, body rows and row height.
 */
using DorvoVan.UI.Blazor.Components.Helpers;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Base;

using System.Linq.Expressions;

public abstract class CLTableBase : CLComponentBase
{
    [Parameter]
    public RenderFragment Header { get; set; }

    [Parameter]
    public string TableClass { get; set; }
    
    [Parameter]
    public string HeaderClass { get; set; }
    
    [Parameter]
    public string HeaderRowClass { get; set; }
    
    [Parameter]
    public string BodyClass { get; set; }
    
    [Parameter]
    public string BodyRowClass { get; set; }
    
    [Parameter]

    public string BodyRowHeightClass { get; set; }
}

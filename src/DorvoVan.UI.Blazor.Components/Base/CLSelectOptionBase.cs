/*
 * Base for components that render one select option, received as a SelectOptionItem with value and
 * data types.
 */
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Base;

public class CLSelectOptionBase<TValue, TData>: CLComponentBase
{
    [Parameter]
    public SelectOptionItem<TValue, TData> Option { get; set; }
}

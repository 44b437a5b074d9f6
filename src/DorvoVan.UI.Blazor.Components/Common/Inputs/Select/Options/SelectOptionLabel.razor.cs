/*
 * Renders Name in a non-interactive row with the same padding and flex layout as option rows, but
 * with medium-weight gray text and no click handler.
 */
using DorvoVan.UI.Blazor.Components.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Options;

public class SelectOptionLabel : CLComponentBase
{
    [Parameter]
    public string Name { get; set; }

    /// <summary>
    /// The base component's Class is placed before the fixed styling.
    /// </summary>
    private string WrapperClass =>
        $"{Class} text-gray-700 text-base font-medium rounded flex items-center w-full py-1 px-2 space-x-2";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", WrapperClass);
        builder.AddContent(2, Name);
        builder.CloseElement();
    }
}

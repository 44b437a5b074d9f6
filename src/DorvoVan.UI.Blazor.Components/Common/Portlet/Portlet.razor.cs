/*
 * Renders a bordered white card with an optional header and a body, placing caller classes ahead
 * of the fixed ones. The header comes from HeaderContent if given, otherwise from HeaderText, and
 * is left out when both are absent. Setting Divider adds a dividing line between header and body.
 */
using DorvoVan.UI.Blazor.Components.Base;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Common.Portlet;

public class Portlet : CLComponentBase
{
    [Parameter]
    public string HeaderText { get; set; } = string.Empty;
    [Parameter]
    public RenderFragment? HeaderContent { get; set; }
    [Parameter]
    public bool Divider { get; set; }
    [Parameter]
    public RenderFragment? Body { get; set; }
    [Parameter]
    public string? HeaderClass { get; set; }
    [Parameter]
    public string? BodyClass { get; set; }
    /// <summary>
    /// Class and WrapperDividerClass may be null, and string concatenation turns them into empty
    /// text. That leaves extra spaces in the class list but never the word null.
    /// </summary>
    private string WrapperClasses => Class + " " + WrapperDividerClass + " " + "bg-white border-gray-200 rounded border";
    private string? WrapperDividerClass => Divider ? "divide-y divide-gray-200" : null;
    private string HeaderClasses => HeaderClass + " " + "px-6 py-2 text-base font-semibold text-gray-900 uppercase";
    private string BodyClasses => BodyClass + " " + "flex-auto h-full";

#pragma warning restore 1998
    protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", WrapperClasses);
        // HeaderContent wins over HeaderText and is rendered without HeaderClasses, so a custom
        // header brings its own styling.
        if (HeaderContent is not null)
        {
            __builder.OpenElement(2, "div");
            __builder.AddContent(3, HeaderContent);
            __builder.CloseElement();
        }
        else if (!string.IsNullOrEmpty(HeaderText))
        {
            __builder.OpenElement(4, "div");
            __builder.AddAttribute(5, "class", HeaderClasses);
            __builder.OpenElement(6, "span");
            __builder.AddContent(7, HeaderText);
            __builder.CloseElement();
            __builder.CloseElement();
        }

        __builder.OpenElement(8, "div");
        __builder.AddAttribute(9, "class", BodyClasses);
        __builder.AddContent(10, Body);
        __builder.CloseElement();
        __builder.CloseElement();
    }
#pragma warning restore 1998
}

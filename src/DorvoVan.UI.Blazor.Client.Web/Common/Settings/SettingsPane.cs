/*
 * Renders a settings page section: a padded, vertically scrolling column with an h2 header,
 * followed by the caller's Body fragment. Header and Body come from the parent as parameters and
 * are read on every render.
 */
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Settings;

public class SettingsPane : ComponentBase
{
    private const string WrapperClass = "flex flex-col flex-grow px-4 md:px-6 lg:px-8 overflow-y-scroll";
    private const string HeaderClass = "text-2xl font-semibold text-gray-950 pt-7 pb-5";
    
    [Parameter]
    public string Header { get; set; } = string.Empty;
    [Parameter]
    public RenderFragment Body { get; set; } = null!;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", WrapperClass);
        // The hidden md:block wrapper shows the header only from the md breakpoint up, while Body
        // renders at every width.
        __builder.OpenElement(2, "div");
        __builder.AddAttribute(3, "class", "hidden md:block");
        __builder.OpenElement(4, "h2");
        __builder.AddAttribute(5, "class", HeaderClass);
        __builder.AddContent(6, Header);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(7, "\n    ");
        __builder.AddContent(8, Body);
        __builder.CloseElement();
    }
}

/*
 * Renders ChildContent inside a p element with fixed size and colour classes, followed by the
 * caller's Class.
 */
using DorvoVan.UI.Blazor.Components.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Components.Common.Typography
{
    public class Paragraph : CLComponentBase
    {
        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "p");
            builder.AddAttribute(1, "class", "text-md text-gray-800 " + Class);
            builder.AddContent(2, ChildContent);
            builder.CloseElement();
        }
    }
}

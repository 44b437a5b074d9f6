/*
 * Renders an anchor that either navigates through Href or raises OnClick, never both. With Href
 * set, the element gets href and target attributes and clicks are not forwarded. Disabled removes
 * href and target and suppresses OnClick. The link styling and OnHover apply in every case.
 */
using System.Collections;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Extensions;
using DorvoVan.UI.Common.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.Typography
{
    public class TextLink : CLComponentBase, IDisabled
    {
        [Parameter]
        public string? Href { get; set; }

        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        [Parameter]
        public bool Disabled { get; set; }

        [Parameter]
        public Underline Underline { get; set; } = Underline.Hover;

        [Parameter]
        public Target Target { get; set; } = Target.Self;

        [Parameter]
        public EventCallback<MouseEventArgs> OnClick { get; set; }
        
        [Parameter]
        public EventCallback<MouseEventArgs> OnHover { get; set; }

        private const string CommonClass = "text-primary-400 cursor-pointer";

        private string Classes =>
            $"{Class} {CommonClass} {UnderlineClass}";

        /// <summary>
        /// Hover and Always use a 0.1875rem underline offset; None adds nothing.
        /// </summary>
        private string? UnderlineClass => Underline switch
        {
            Underline.None => string.Empty,
            Underline.Hover => "hover:underline hover:underline-offset-[0.1875rem]",
            Underline.Always => "underline underline-offset-[0.1875rem]",
            _ => null,
        };

        /// <summary>
        /// With Href null it returns null, and AddMultipleAttributes then adds nothing. With Href
        /// set and enabled, it returns href and a target taken from Target's description string.
        /// With Href set and disabled, it returns an empty dictionary, so the anchor has no href to
        /// follow.
        /// </summary>
        private IDictionary<string, object>? Attributes
        {
            get
            {
                if (Href is null)
                {
                    return null;
                }

                if (!Disabled)
                {
                    return new Dictionary<string, object>
                    {
                        ["href"] = Href,
                        ["target"] = Target.ToDescriptionString(),
                    };
                }

                return new Dictionary<string, object>();
            }
        }

        private async Task HandleClick(MouseEventArgs args)
        {
            // A link with Href leaves clicks to the browser, so OnClick runs only for enabled
            // links without Href.
            if (Disabled || Href is not null)
            {
                return;
            }
            
            await OnClick.InvokeAsync(args);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "a");
            builder.AddMultipleAttributes(1, Attributes);
            builder.AddAttribute(2, "class", Classes);
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClick));
            // Raised even when the link is disabled.
            builder.AddAttribute(4, "onmouseover", EventCallback.Factory.Create<MouseEventArgs>(this, OnHover));
            builder.AddContent(5, ChildContent);
            builder.CloseElement();
        }
    }
}

/*
 * Wraps ChildContent in a relatively positioned wrapper and draws a tooltip box, with an optional
 * rotated-square arrow, absolutely positioned next to it. The box starts invisible at opacity 0.
 * HoverClass adds group-tooltip-hover and group-tooltip-active variant classes that set visible
 * and opacity-100. The wrapper carries NamedGroup, which defaults to group-tooltip. Position comes
 * from three parallel switches on Placement, for the box, the arrow wrapper and the arrow, so a
 * new placement needs an arm in each. The mouse callbacks are only forwarded and play no part in
 * showing the box.
 */
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.Tooltip
{
    public class Tooltip : CLComponentBase, IDisabled
    {
        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        [Parameter]
        public string? Content { get; set; }
        
        [Parameter]
        public RenderFragment? ContentRenderFragment { get; set; }

        [Parameter]
        public Placement? Placement { get; set; }

        [Parameter]
        public bool WordWrap { get; set; } = true;
        
        /// <summary>
        /// Only true adds the link-like styling to the wrapper; null and false behave the same.
        /// </summary>
        [Parameter]
        public bool? Highlight { get; set; }
        
        /// <summary>
        /// Disables the tooltip, meaning hovers will no longer work and it will
        /// be hidden.
        /// </summary>
        [Parameter]
        public bool Disabled { get; set; }
        
        [Parameter]
        public bool HideArrow { get; set; }

        /// <summary>
        /// Interpolated into WrapperClasses, where a null value yields an empty string.
        /// </summary>
        [Parameter]
        public string WrapperClass { get; set; } = null!;

        /// <summary>
        /// The default HoverClass variants all carry the group-tooltip prefix matching this
        /// default; the two parameters are set independently.
        /// </summary>
        [Parameter]
        public string NamedGroup { get; set; } = "group-tooltip";

        [Parameter]
        public string HoverClass { get; set; } = "group-tooltip-active:visible " +
                                                "group-tooltip-active:opacity-100 " +
                                                "group-tooltip-active:opacity-100 " +
                                                "group-tooltip-active:transition-opacity " +
                                                "group-tooltip-hover:visible " +
                                                "group-tooltip-hover:opacity-100 " +
                                                "group-tooltip-hover:transition-opacity " +
                                                "duration-200";

        [Parameter]
        public EventCallback<MouseEventArgs> OnMouseOver { get; set; }
        
        [Parameter]
        public EventCallback<MouseEventArgs> OnMouseOut { get; set; }

        private const string DefaultActiveClasses = "group-tooltip-active:visible " +
                                                    "group-tooltip-active:opacity-100 " +
                                                    "group-tooltip-active:opacity-100 " +
                                                    "group-tooltip-active:transition-opacity";

        private const string DefaultFocusClasses = "group-tooltip-hover:visible " +
                                                   "group-tooltip-hover:opacity-100 " +
                                                   "group-tooltip-hover:transition-opacity";

        private const string WrapperBaseClasses = "relative inline-block";

        private const string BaseClasses = "absolute transform z-50 flex items-center justify-center";
        
        /// <summary>
        /// The start state: invisible and opacity-0, with transition-none unless a variant class
        /// applies.
        /// </summary>
        private const string AnimationClasses = "transition-none duration-200 ease-out invisible opacity-0";

        private const string AppearanceClasses = "text-gray-800 rounded shadow-lg bg-white border-2 font-medium";

        private const string ArrowWrapperBaseClasses = "flex overflow-hidden absolute";
        
        private const string ArrowBaseClasses = "bg-white h-5 w-5 border-2";

        /// <summary>
        /// Joins the group name, caller classes, highlight styling and the relative inline-block
        /// base that the absolute box is positioned against.
        /// </summary>
        private string WrapperClasses => $"{NamedGroup} {WrapperClass} {HighlightClasses} {WrapperBaseClasses}";

        private string ContentWrapperClasses => $"{Class} " +
                                                $"{PlacementClasses} " +
                                                $"{AnimationClasses} " +
                                                $"{BaseClasses} " +
                                                $"{HoverClasses}";

        private string ContentClasses => "text-center p-2 text-base " +
                                         $"{WidthClasses} " +
                                         $"{AppearanceClasses}";

        private string ArrowWrapperClasses => $"{ArrowWrapperPlacementClasses} {ArrowWrapperBaseClasses}";

        private string ArrowClasses => $"{ArrowPlacementClasses} {ArrowBaseClasses}";

        /// <summary>
        /// A null Placement falls to the default arm, below the child and centred horizontally.
        /// None yields no placement classes. The padding on the side facing the child, such as pt-3
        /// or pr-3, leaves room inside the box wrapper where the arrow wrapper sits.
        /// </summary>
        private string? PlacementClasses => Placement switch
        {
            Enums.Placement.Left => "right-full top-1/2 -translate-y-2/4 pr-3",
            Enums.Placement.Right => "left-full top-1/2 -translate-y-2/4 pl-3",
            Enums.Placement.Top => "bottom-full left-1/2 -translate-x-2/4 pb-3",
            Enums.Placement.TopLeft => "bottom-full right-0 pb-3 -mr-1",
            Enums.Placement.TopRight => "bottom-full left-0 pb-3 -ml-3",
            Enums.Placement.BottomRight => "top-full left-0 pt-3 -ml-2",
            Enums.Placement.BottomLeft => "top-full right-0 pt-3 -mr-2",
            Enums.Placement.None => string.Empty,
            _ => "top-full left-1/2 -translate-x-2/4 pt-3",
        };

        /// <summary>
        /// Puts the arrow wrapper at the edge of the box wrapper that faces the child. Its
        /// overflow-hidden base class clips the rotated square inside it.
        /// </summary>
        private string? ArrowWrapperPlacementClasses => Placement switch
        {
            Enums.Placement.Left => "right-0 -mr-1 h-7 w-4.5 items-center",
            Enums.Placement.Right => "left-0 -ml-1 h-7 w-4.5 justify-end items-center",
            Enums.Placement.Top => "bottom-0 mb-1.5 h-2 w-7 justify-center items-end pb-1",
            Enums.Placement.TopLeft => "bottom-0 right-0 mb-2 h-1.5 w-7 justify-end items-end pb-1",
            Enums.Placement.TopRight => "bottom-0 left-0 mb-2 h-1.5 w-7 justify-end items-end pb-1",
            Enums.Placement.BottomRight => "top-0 left-0 mt-1 h-2.5 w-7 justify-center pt-1",
            Enums.Placement.BottomLeft => "top-0 right-0 mt-1 h-2.5 w-7 justify-center pt-1",
            Enums.Placement.None => string.Empty,
            _ => "top-0 mt-1 h-2.5 w-7 justify-center pt-1",
        };

        /// <summary>
        /// Every placement except None rotates the square by 45 degrees; only Left and Right also
        /// shift it sideways.
        /// </summary>
        private string? ArrowPlacementClasses => Placement switch
        {
            Enums.Placement.Left => "right-0 transform rotate-45 -translate-x-4",
            Enums.Placement.Right => "left-0 transform rotate-45 translate-x-4",
            Enums.Placement.Top => "mt-1 transform rotate-45",
            Enums.Placement.TopLeft => "mt-1 transform rotate-45",
            Enums.Placement.TopRight => "mt-1 transform rotate-45",
            Enums.Placement.BottomRight => "mt-1 transform rotate-45",
            Enums.Placement.BottomLeft => "mt-1 transform rotate-45",
            Enums.Placement.None => string.Empty,
            _ => "mt-1 transform rotate-45",
        };

        private string? HighlightClasses => Highlight switch
        {
            true => "text-primary-400 cursor-pointer underline",
            _ => null,
        };

        /// <summary>
        /// Disabled only drops HoverClass, so the box never gains the visible classes; the wrapper
        /// and both mouse callbacks still render.
        /// </summary>
        private string? HoverClasses => Disabled ? null : HoverClass;

        /// <summary>
        /// With WordWrap, width is capped at max-w-3xs, rising to max-w-xs from the sm breakpoint,
        /// and long words break. Otherwise w-max lets the box grow to its content's width.
        /// </summary>
        private string WidthClasses => WordWrap switch
        {
            true => "w-max max-w-3xs sm:max-w-xs break-words",
            _ => "w-max",
        };

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", WrapperClasses);
            // Forwards the caller's callbacks; nothing here changes visibility.
            builder.AddAttribute(2, "onmouseover", EventCallback.Factory.Create<MouseEventArgs>(this, OnMouseOver));
            builder.AddAttribute(3, "onmouseout", EventCallback.Factory.Create<MouseEventArgs>(this, OnMouseOut));
            builder.AddContent(4, ChildContent);

            // Placed after the child inside the relative wrapper, so the absolute box is
            // positioned against the wrapper.
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", ContentWrapperClasses);

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", ContentClasses);
            // A non-null Content, even an empty one, takes precedence and is added as encoded
            // text. ContentRenderFragment is used only when Content is null.
            if (Content is null)
            {
                builder.AddContent(10, ContentRenderFragment);
            }
            else
            {
                builder.AddContent(11, Content);
            }

            builder.CloseElement();

            if (!HideArrow)
            {
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", ArrowWrapperClasses);
                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", ArrowClasses);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
        }
    }
}

/*
 * Draws a horizontal track split into colored segments, one per data point, each sized by its
 * Percent as a CSS width and filled with its Color. BarStyles chooses each segment's classes: the
 * first segment gets a rounded left end, and the last gets a rounded right end only when the
 * percentages reach 100. Any segment with a Tooltip also holds a Tooltip component placed above
 * it.
 */
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorvoVan.UI.Blazor.Components.Common.StackedBar
{
    public class StackedBar : CLComponentBase
    {
        [Parameter] public IList<StackedBarDataPoint> DataPoints { get; set; } = Array.Empty<StackedBarDataPoint>();
        /// <summary>
        /// Because of the else-if, a single data point (index 0 is also the last index) only gets
        /// left rounding. For percents 30 and 70 the sum is 100, so the last segment is rounded;
        /// for 30 and 50 the sum is 80, and it stays square against the track.
        /// </summary>
        private string BarStyles(int index)
        {
            string? classList = "transition-width ease-in-out duration-1000";

            if (index == 0)
            {
                classList += " rounded-l-lg";
            }
            else if (index == DataPoints.Count - 1)
            {
                if (DataPoints.Sum(o => o.Percent) >= 100)
                {
                    classList += " rounded-r-lg";
                }
            }

            return classList;
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", Class);
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "h-4 rounded-lg flex bg-primary-200 relative");
            for (var index = 0; index < DataPoints.Count; index++)
            {
                var dataPoint = DataPoints[index];
                __builder.OpenElement(4, "div");
                // Percent is written unchanged as a percentage width, so values summing past 100
                // overflow the track.
                __builder.AddAttribute(5, "style", $"width:{dataPoint.Percent}%;background-color:{dataPoint.Color};");
                __builder.AddAttribute(6, "class", BarStyles(index));
                // Segments are keyed by position, not by data point identity.
                __builder.SetKey(index);
                if (dataPoint.Tooltip != null)
                {
                    __builder.OpenComponent<Tooltip.Tooltip>(7);
                    __builder.AddComponentParameter(8, "Content", dataPoint.Tooltip);
                    __builder.AddComponentParameter(9, "Placement", (Placement?)Placement.Top);
                    __builder.AddComponentParameter(10, "WrapperClass", "w-full h-full");
                    __builder.CloseComponent();
                }
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}

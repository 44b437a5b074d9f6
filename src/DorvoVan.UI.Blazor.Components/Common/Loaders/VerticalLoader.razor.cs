/*
 * Renders a five-bar loader. Each bar is 6px wide and takes the full height of the container, and
 * the style block that follows stretches it vertically between 40% and full height on a 1.2s
 * cycle. Size sets the box the bars fill, and Color sets their background.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Components.Common.Loaders;
public class VerticalLoader : ComponentBase
{
    /// <summary>
    /// Bars peak at 20% of 1.2s, which is 0.24s into their own cycle. rect1 has no delay and peaks
    /// at 0.24s; rect2, at -1.1s, peaks at 0.24 + 1.2 - 1.1 = 0.34s, then rect3 at 0.44s, rect4 at
    /// 0.54s and rect5 at 0.64s, so the stretch sweeps left to right in 0.1s steps.
    /// </summary>
    private const string SpinnerStyle = """
        <style>
            .spinner > div {
                height: 100%;
                width: 6px;
                display: inline-block;
                -webkit-animation: sk-stretchdelay 1.2s infinite ease-in-out;
                animation: sk-stretchdelay 1.2s infinite ease-in-out;
            }

            .spinner .rect2 {
                -webkit-animation-delay: -1.1s;
                animation-delay: -1.1s;
            }

            .spinner .rect3 {
                -webkit-animation-delay: -1.0s;
                animation-delay: -1.0s;
            }

            .spinner .rect4 {
                -webkit-animation-delay: -0.9s;
                animation-delay: -0.9s;
            }

            .spinner .rect5 {
                -webkit-animation-delay: -0.8s;
                animation-delay: -0.8s;
            }

            @-webkit-keyframes sk-stretchdelay {
                0%, 40%, 100% {
                    -webkit-transform: scaleY(0.4) 
                }
                20% {
                    -webkit-transform: scaleY(1.0) 
                }
            }

            @keyframes sk-stretchdelay {
                0%, 40%, 100% {
                    transform: scaleY(0.4);
                    -webkit-transform: scaleY(0.4);
                }
                20% {
                    transform: scaleY(1.0);
                    -webkit-transform: scaleY(1.0);
                }
            }
        </style>
        """;

    [Parameter]
    public string Size { get; set; } = "w-12 h-10";
    
    [Parameter]
    public string Color { get; set; } = "bg-primary-400";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", $"spinner {Size}");
        // Bars are numbered from 1 so that their classes, rect1 to rect5, match the selectors in
        // the style block.
        for (var rect = 1; rect <= 5; rect++)
        {
            if (rect > 1)
            {
                builder.AddMarkupContent(2, "\n    ");
            }
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", $"rect{rect} {Color}");
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(5, "\n\n");
        builder.AddMarkupContent(6, SpinnerStyle);
    }
}

/*
 * Renders a three-dot bouncing loader: a flex row of dots with the classes bounce1 to bounce3,
 * followed by a style block that scales each dot between 0 and full size on a 1.4s cycle. Every
 * instance writes the style block again, right after its own markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Components.Common.Loaders;
public class HorizontalLoader: ComponentBase
{
    /// <summary>
    /// A negative delay starts a dot partway through its cycle. Each dot peaks at 40% of 1.4s,
    /// which is 0.56s into its own cycle, so bounce1 peaks at 0.56 - 0.32 = 0.24s, bounce2 at 0.40s
    /// and bounce3, which has no delay, at 0.56s, giving a left-to-right wave.
    /// </summary>
    private const string SpinnerStyle = """
        <style>
            .spinner > div {
                -webkit-animation: sk-bouncedelay 1.4s infinite ease-in-out both;
                animation: sk-bouncedelay 1.4s infinite ease-in-out both;
            }

            .spinner .bounce1 {
                -webkit-animation-delay: -0.32s;
                animation-delay: -0.32s;
            }

            .spinner .bounce2 {
                -webkit-animation-delay: -0.16s;
                animation-delay: -0.16s;
            }

            @-webkit-keyframes sk-bouncedelay {
                0%, 80%, 100% {
                    -webkit-transform: scale(0) 
                }
                40% {
                    -webkit-transform: scale(1.0) 
                }
            }

            @keyframes sk-bouncedelay {
                0%, 80%, 100% {
                    -webkit-transform: scale(0);
                    transform: scale(0);
                }
                 40% {
                     -webkit-transform: scale(1.0);
                     transform: scale(1.0);
                }
            }
        </style>
        """;

    [Parameter]
    public string Size { get; set; } = "w-10 h-2";
    
    [Parameter]
    public string DotSize { get; set; } = "w-2 h-2";
    
    [Parameter]
    public string Color { get; set; } = "bg-primary-400";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", $"{Size} spinner text-center flex justify-between items-center");
        // Sequence numbers repeat on each pass because they mark a code location, not an element.
        // The whitespace markup goes only between dots.
        for (var dot = 1; dot <= 3; dot++)
        {
            if (dot > 1)
            {
                builder.AddMarkupContent(2, "\n    ");
            }
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", $"bounce{dot} inline-block rounded-full {DotSize} {Color}");
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(5, "\n\n");
        builder.AddMarkupContent(6, SpinnerStyle);
    }
}

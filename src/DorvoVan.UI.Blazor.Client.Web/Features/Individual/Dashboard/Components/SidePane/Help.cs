/*
 * Renders a static help card: a portlet whose body is a responsive grid of four small tertiary
 * link buttons, each with a home icon and a fixed text label. It reads no state and takes no
 * parameters, so it renders the same output every time.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Portlet;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.SidePane;

public class Help : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The renderer uses these fixed sequence numbers to match frames between renders. Any
        // added frame needs a number not used elsewhere in this method, and existing numbers
        // should stay attached to the same frames.
        __builder.OpenComponent<Portlet>(0);
        __builder.AddComponentParameter(1, "HeaderText", "Help");
        __builder.AddComponentParameter(2, "Divider", false);
        __builder.AddComponentParameter(3, "Class", "py-3");
        // Body is passed as a RenderFragment, so the portlet decides where and when this content
        // is built.
        __builder.AddAttribute(4, "Body", (RenderFragment)(body =>
        {
            body.OpenElement(5, "div");
            // One column by default, two from the md breakpoint, and back to one from lg, because
            // each responsive prefix applies from its named width upward.
            body.AddAttribute(6, "class", "grid grid-cols-1 md:grid-cols-2 lg:grid-cols-1 px-3");

            body.OpenComponent<Button>(7);
            body.AddComponentParameter(8, "Link", "https://help.dorvovan.io/en/articles/2654100-why-does-my-net-gain-loss-look-wrong");
            body.AddComponentParameter(9, "Target", Target.Blank);
            // Margins differ by position: the first button has only a bottom margin, the middle
            // ones have both, and the last has only a top margin. Moving a button therefore means
            // swapping its margin class too.
            body.AddComponentParameter(10, "Class", "mb-0.5 w-min font-semibold");
            body.AddComponentParameter(11, "PrefixIcon", IconType.Home);
            body.AddComponentParameter(12, "Size", Size.Small);
            body.AddComponentParameter(13, "DisplayType", DisplayType.Tertiary);
            body.AddAttribute(14, "ChildContent", (RenderFragment)(child =>
            {
                child.AddContent(15, "My gains are too high/wrong!");
            }));
            body.CloseComponent();

            body.OpenComponent<Button>(17);
            body.AddComponentParameter(18, "Link", "https://help.dorvovan.io/en/articles/2535262-how-to-import-incoming-transactions");
            body.AddComponentParameter(19, "Target", Target.Blank);
            body.AddComponentParameter(20, "Class", "my-0.5 w-min font-semibold");
            body.AddComponentParameter(21, "PrefixIcon", IconType.Home);
            body.AddComponentParameter(22, "Size", Size.Small);
            body.AddComponentParameter(23, "DisplayType", DisplayType.Tertiary);
            body.AddAttribute(24, "ChildContent", (RenderFragment)(child =>
            {
                child.AddContent(25, "Some of my income is missing");
            }));
            body.CloseComponent();

            body.OpenComponent<Button>(27);
            body.AddComponentParameter(28, "Link", "https://help.dorvovan.io/en/articles/2654100-why-does-my-net-gain-loss-look-wrong");
            body.AddComponentParameter(29, "Target", Target.Blank);
            body.AddComponentParameter(30, "Class", "my-0.5 w-min font-semibold");
            body.AddComponentParameter(31, "PrefixIcon", IconType.Home);
            body.AddComponentParameter(32, "Size", Size.Small);
            body.AddComponentParameter(33, "DisplayType", DisplayType.Tertiary);
            body.AddAttribute(34, "ChildContent", (RenderFragment)(child =>
            {
                child.AddContent(35, "My tax report is not accurate");
            }));
            body.CloseComponent();

            // Same shape as the buttons above; only the link, the margin class and the label
            // change.
            body.OpenComponent<Button>(37);
            body.AddComponentParameter(38, "Link", "https://www.youtube.com/watch?v=_xjTAyHANcY");
            body.AddComponentParameter(39, "Target", Target.Blank);
            body.AddComponentParameter(40, "Class", "mt-0.5 w-min font-semibold");
            body.AddComponentParameter(41, "PrefixIcon", IconType.Home);
            body.AddComponentParameter(42, "Size", Size.Small);
            body.AddComponentParameter(43, "DisplayType", DisplayType.Tertiary);
            body.AddAttribute(44, "ChildContent", (RenderFragment)(child =>
            {
                child.AddContent(45, "How do I use DorvoVan?");
            }));
            body.CloseComponent();

            body.CloseElement();
        }));
        __builder.CloseComponent();
    }
}

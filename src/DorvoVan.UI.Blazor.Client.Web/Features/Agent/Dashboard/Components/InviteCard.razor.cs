/*
 * Renders a bordered card that asks the agent to invite clients, with an Invite Client button that
 * raises the parent's OpenInviteModal callback. There are two copies of the button, and the
 * responsive classes show one per breakpoint: an inline one under the text below the lg breakpoint
 * and a right-aligned one from lg up. The imagery also switches, with an inline illustration from
 * md up and a background image below md.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Agent.Dashboard.Components;

/// <summary>
/// Card used for the <see cref="EmptyState"/> and the first position in the grid.
/// </summary>
public class InviteCard : ComponentBase
{
    /// <summary>
    /// Function to open the invite modal.
    /// </summary>
    [Parameter]
    public EventCallback OpenInviteModal { get; set; }

    /// <inheritdoc />
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex flex-row md:items-center justify-between border border-primary-300 bg-primary-200 rounded");

        builder.OpenElement(2, "div");
        // Below md the card uses the bg-invite background anchored at the bottom right, and
        // md:bg-none removes it once the inline image on the next line becomes visible.
        builder.AddAttribute(3, "class", "flex md:flex-row w-full overflow-hidden bg-invite bg-no-repeat bg-right-bottom md:bg-none");
        builder.AddMarkupContent(4, "<img class=\"hidden md:block\" src=\"/assets/agent/Invite-card.svg\" alt=\"Invite Illustration\">\n        ");

        builder.OpenElement(5, "div");
        // The larger pb-16 below md leaves room under the text for the bottom-right background
        // image.
        builder.AddAttribute(6, "class", "flex flex-col pt-5 px-6 pb-16 md:pt-7 md:pb-7 md:px-8");
        builder.AddMarkupContent(7, "<h1 class=\"text-xl font-semibold pb-2.5\">Invite Your Clients</h1>\n            ");
        builder.AddMarkupContent(8, "<p class=\"text-lg\">Get started by inviting your clients to create their cryptocurrency tax reports.</p>\n            ");

        builder.OpenElement(9, "div");
        // lg:hidden hides this wrapper and its button from lg up, where the button at sequence 20
        // takes over.
        builder.AddAttribute(10, "class", "lg:hidden");
        builder.OpenComponent<Button>(11);
        builder.AddComponentParameter(12, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(13, "Size", (Size?)Size.Medium);
        builder.AddComponentParameter(14, "PrefixIcon", (IconType?)IconType.Plus);
        builder.AddComponentParameter(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenInviteModal));
        builder.AddComponentParameter(16, "Class", "w-32 mt-4");
        builder.AddAttribute(17, "ChildContent", (RenderFragment)(text => text.AddContent(18, "Invite Client")));
        builder.CloseComponent();
        // The three CloseElement calls end the button wrapper, the text column and the image row
        // in turn, so the second button is placed directly in the outer card.
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(19, "\n    ");

        builder.OpenComponent<Button>(20);
        builder.AddComponentParameter(21, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(22, "Size", (Size?)Size.Medium);
        builder.AddComponentParameter(23, "PrefixIcon", (IconType?)IconType.Plus);
        builder.AddComponentParameter(24, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenInviteModal));
        builder.AddComponentParameter(25, "Class", "mr-8 hidden lg:block");
        builder.AddAttribute(26, "ChildContent", (RenderFragment)(text => text.AddContent(27, "Invite Client")));
        builder.CloseComponent();

        builder.CloseElement();
    }
}

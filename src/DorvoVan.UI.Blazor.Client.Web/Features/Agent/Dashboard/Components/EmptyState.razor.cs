/*
 * Fills the dashboard's content area with a centred illustration, heading, description and a
 * primary Invite Client button whose click is passed on to the parent's OpenInviteModal callback,
 * and it keeps no state of its own.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Agent.Dashboard.Components;

/// <summary>
/// Empty state for the agent dashboard.
/// </summary>
public class EmptyState : ComponentBase
{
    /// <summary>
    /// Function to open the invite modal.
    /// </summary>
    [Parameter]
    public EventCallback OpenInviteModal { get; set; }

    /// <inheritdoc />
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The outer flex-grow container stretches to the available space and centres the inner
        // column on both axes.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex flex-grow bg-white rounded pb-2 items-center justify-center");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "flex flex-col items-center justify-center text-center px-2");
        builder.AddMarkupContent(4, "<img class=\"w-48 h-48 object-cover\" src=\"/assets/agent/invite.svg\" alt=\"Invite Illustration\">\n        ");
        builder.AddMarkupContent(5, "<h4 class=\"text-2xl font-semibold mt-8 mb-2\">Invite your clients to get started</h4>\n        ");
        builder.AddMarkupContent(6, "<p class=\"text-lg text-gray-900 mb-8\">Get started by inviting your clients to create their cryptocurrency tax reports.</p>\n        ");

        builder.OpenComponent<Button>(7);
        builder.AddComponentParameter(8, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(9, "Size", (Size?)Size.Medium);
        builder.AddComponentParameter(10, "PrefixIcon", (IconType?)IconType.Plus);
        // The parent's OpenInviteModal is adapted to a MouseEventArgs callback, and because the
        // parent's callback takes no argument, no click data reaches it.
        builder.AddComponentParameter(11, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenInviteModal));
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(text => text.AddContent(13, "Invite Client")));
        builder.CloseComponent();

        // These calls close the inner column and then the outer container, matching the two
        // OpenElement calls in reverse order.
        builder.CloseElement();
        builder.CloseElement();
    }
}

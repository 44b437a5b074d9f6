/*
 * Renders an accepted invitation as a row by wrapping the shared InvitationListItem, which
 * receives the invitation and user id unchanged, and filling its content, action and mobile-menu
 * slots. The desktop button and the mobile menu item both call RevokeAccess, so a revoke from
 * either layout raises the same UpdateInvitation callback.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Invitations.InvitationListItem;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.User.Invitations.Models;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Invitations.Components;

public class AcceptedInviteListItem : ComponentBase
{
    [Parameter]
    public EventCallback<(Invitation, bool, bool)> UpdateInvitation { get; set; }
    
    [Parameter]
    public Invitation Invitation { get; set; }
    
    [Parameter]
    public string UserId { get; set; }

    /// <summary>
    /// Hands the current Invitation to the parent with false and then true as the two flags; the
    /// parent's handler decides what they mean, and nothing here changes the invitation itself.
    /// </summary>
    private void RevokeAccess()
    {
        UpdateInvitation.InvokeAsync((Invitation, false, true));
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<InvitationListItem>(0);
        builder.AddComponentParameter(1, "Invitation", Invitation);
        builder.AddComponentParameter(2, "UserId", UserId);
        // The content slot is fixed markup, identical for every invitation this component shows.
        builder.AddAttribute(3, "Content", (RenderFragment)(content =>
        {
            content.AddMarkupContent(4, "<div class=\"text-base lg:text-lg text-success-300 break-word mr-2\">Access to review and download my reports</div>");
        }));
        builder.AddAttribute(5, "Actions", (RenderFragment)(actions =>
        {
            actions.OpenComponent<Button>(6);
            actions.AddComponentParameter(7, "DisplayType", (DisplayType?)DisplayType.Secondary);
            actions.AddComponentParameter(8, "Size", (Size?)Size.Medium);
            // Creating the callback with this as receiver makes Blazor re-render this component
            // after RevokeAccess runs.
            actions.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RevokeAccess));
            actions.AddAttribute(10, "ChildContent", (RenderFragment)(label => label.AddContent(11, "Revoke Access")));
            actions.CloseComponent();
        }));
        // The menu repeats the revoke action as a MenuItem, so revoking is also reachable from the
        // mobile menu layout.
        builder.AddAttribute(12, "MobileMenuActions", (RenderFragment)(menuActions =>
        {
            menuActions.OpenComponent<MenuItem>(13);
            menuActions.AddComponentParameter(14, "DisplayType", (DisplayType?)DisplayType.Secondary);
            menuActions.AddComponentParameter(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RevokeAccess));
            menuActions.AddAttribute(16, "ChildContent", (RenderFragment)(label => label.AddContent(17, "Revoke Access")));
            menuActions.CloseComponent();
        }));
        builder.CloseComponent();
    }
}

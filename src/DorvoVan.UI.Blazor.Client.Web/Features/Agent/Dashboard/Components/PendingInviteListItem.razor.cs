using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Client.Web.Common.Invitations.InvitationListItem;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.User.Invitations.Models;
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.Common.Extensions;
using Fluxor;


namespace DorvoVan.UI.Blazor.Client.Web.Features.Agent.Dashboard.Components;

public partial class PendingInviteListItem : ComponentBase
{
    /// <summary>
    /// Tuple is (invite, accept, delete); handlers read both flags to pick the action.
    /// </summary>
    [Parameter]
    public EventCallback<(Invitation invite, bool accept, bool delete)> UpdateInvitation { get; set; }

    [Parameter]
    public EventCallback<Invitation> InviteClient { get; set; } 
    

    [Inject]
    public IDispatcher Dispatcher { get; set; } = default!;
    
    [Parameter]
    public Invitation Invitation { get; set; } = default!;

    [Parameter]
    public string UserId { get; set; }  = default!;

    /// <summary>
    /// Determines whether the current user is the sender of the invite.
    /// Used to render text as a determiner for further functionality.
    /// </summary>
    private bool IsSender
    {
        get
        {
            // Plain ordinal string comparison; a null UserId never matches, so the row renders
            // recipient actions.
            return Invitation.SenderId == UserId;
        }
    }
    
    private bool _menuActive = false; // Indicates whether the mobile menu up for invitations is active or not.

    /// <summary>
    /// Toggles the visibility of the mobile menu
    /// </summary>
    private void ToggleMenu()
    {
        // Only the sender's desktop actions read this flag; once shown, Resend and Remove stay
        // visible until the component re-renders fresh.
        _menuActive = !_menuActive;
    }
    
    /// <summary>
    /// Invokes the UpdateInvitation delegate with additional parameters to reject or revoke access from a invitation.
    /// </summary>
    private void RevokeAccess()
    {
        // Sends accept false and delete true, the same tuple as RejectInvitation, so the handler
        // cannot tell a sender's removal from a recipient's rejection.
        UpdateInvitation.InvokeAsync((Invitation, false, true));
    }
    

    /// <summary>
    /// Invokes the UpdateInvitation delegate with additional parameters to reject or revoke access from an invitation.
    /// </summary>
    private void RejectInvitation()
    {
        UpdateInvitation.InvokeAsync((Invitation, false, true));    
    }
    

    /// <summary>
    /// Invokes the UpdateInvitation delegate with additional parameters to accept an invitation.
    /// </summary>
    private void AcceptInvitation()
    {
        // The returned task is not awaited, so a failing handler does not surface here.
        UpdateInvitation.InvokeAsync((Invitation, true, false));
    }
    

    /// <summary>
    /// Invokes the InviteClient delegate to resend an invitation.
    /// </summary>
    private void ResendInvitation()
    {
        InviteClient.InvokeAsync(Invitation);
    }

}

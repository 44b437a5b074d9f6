/*
 * Renders one pending-invitation row by wrapping a shared invitation list item and filling its
 * content, action, mobile-menu and mobile-action slots with render fragments built here. What
 * those fragments show depends on IsSender, which compares the invitation's sender id with the
 * current user id. The sender sees the status with resend and remove controls, and the recipient
 * sees a request message with reject and accept controls. Every control reports back to the parent
 * through UpdateInvitation (the invitation plus accepted and modified flags) or InviteAgent (the
 * invitation to resend). Invitation and UserId must both be set before the first render, because
 * IsSender reads them.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.User.Invitations.Models;
using InvitationListItemComponent = DorvoVan.UI.Blazor.Client.Web.Common.Invitations.InvitationListItem.InvitationListItem;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Invitations.Components;

public class PendingInviteListItem : ComponentBase
{
    [Parameter]
    public EventCallback<(Invitation invitation, bool isAccepted, bool isModified)> UpdateInvitation { get; set; }

    [Parameter]
    public EventCallback<Invitation> InviteAgent { get; set; }

    [Parameter]
    public Invitation Invitation { get; set; } = null!;

    [Parameter]
    public string UserId { get; set; } = null!;

    /// <summary>
    /// This is an ordinal string equality check, re-evaluated on every render. Changing either
    /// parameter can therefore flip the whole layout between the sender and recipient views.
    /// </summary>
    private bool IsSender => Invitation.SenderId == UserId;

    /// <summary>
    /// This sends the same tuple as RejectInvitation, so the parent cannot tell the two apart from
    /// the flags alone. Which one fired is implied only by whether the current user is the sender.
    /// </summary>
    private void RevokeAccess()
    {
        UpdateInvitation.InvokeAsync((Invitation, false, true));
    }

    private void RejectInvitation()
    {
        UpdateInvitation.InvokeAsync((Invitation, false, true));
    }

    private void AcceptInvitation()
    {
        UpdateInvitation.InvokeAsync((Invitation, true, false));
    }

    /// <summary>
    /// The method is async so the factory-built callback awaits the parent's resend handler before
    /// the renderer refreshes this component.
    /// </summary>
    private async Task ResendInvite()
    {
        await InviteAgent.InvokeAsync(Invitation);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals so Blazor's diffing can match frames between
        // renders. The gaps (9, 38, 51) leave room for the numbers used inside the fragment
        // methods below.
        builder.OpenComponent<InvitationListItemComponent>(0);
        builder.AddComponentParameter(1, "Invitation", Invitation);
        // The mobile menu only holds sender-only resend and remove items, so it is enabled only
        // for the sender.
        builder.AddComponentParameter(2, "ShowMobileMenu", IsSender);
        builder.AddComponentParameter(3, "UserId", UserId);
        builder.AddComponentParameter(4, "Content", (RenderFragment)BuildContent);
        builder.AddComponentParameter(9, "Actions", (RenderFragment)BuildActions);
        builder.AddComponentParameter(38, "MobileMenuActions", (RenderFragment)BuildMobileMenuActions);
        builder.AddComponentParameter(51, "MobileActions", (RenderFragment)BuildMobileActions);
        builder.CloseComponent();
    }

    private void BuildContent(RenderTreeBuilder builder)
    {
        // A sender sees the invitation's current status text. A recipient sees a fixed request
        // message instead.
        if (IsSender)
        {
            builder.OpenElement(5, "span");
            builder.AddAttribute(6, "class", "text-base lg:text-lg text-gray-700 mr-2");
            builder.AddContent(7, Invitation.Status);
            builder.CloseElement();
        }
        else
        {
            // Markup content is inserted as raw HTML. This is only acceptable because the string
            // is a constant with no user data.
            builder.AddMarkupContent(8, "<span class=\"text-base lg:text-lg text-gray-950 break-word mr-2\">User requests access to review and download your reports</span>");
        }
    }

    private void BuildActions(RenderTreeBuilder builder)
    {
        // The early return keeps the recipient's reject and accept buttons from also rendering for
        // a sender.
        if (IsSender)
        {
            builder.OpenComponent<Button>(10);
            builder.AddComponentParameter(11, "DisplayType", (DisplayType?)DisplayType.Tertiary);
            builder.AddComponentParameter(12, "Size", (Size?)Size.Small);
            builder.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ResendInvite));
            builder.AddComponentParameter(14, "ChildContent", (RenderFragment)(content => content.AddContent(15, "Resend Invite")));
            builder.CloseComponent();

            builder.OpenComponent<Button>(17);
            builder.AddComponentParameter(18, "DisplayType", (DisplayType?)DisplayType.Secondary);
            builder.AddComponentParameter(19, "PrefixIcon", (IconType?)IconType.Trash);
            builder.AddComponentParameter(20, "Size", (Size?)Size.Small);
            builder.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RevokeAccess));
            builder.AddComponentParameter(22, "ChildContent", (RenderFragment)(content => content.AddContent(23, "Remove")));
            builder.CloseComponent();
            return;
        }

        // This is the recipient path: a secondary Reject button with a right margin, followed by a
        // primary Accept button.
        builder.OpenComponent<Button>(24);
        builder.AddComponentParameter(25, "Class", "mr-4");
        builder.AddComponentParameter(26, "DisplayType", (DisplayType?)DisplayType.Secondary);
        builder.AddComponentParameter(27, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(28, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RejectInvitation));
        builder.AddComponentParameter(29, "ChildContent", (RenderFragment)(content => content.AddContent(30, "Reject")));
        builder.CloseComponent();

        builder.OpenComponent<Button>(32);
        builder.AddComponentParameter(33, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(34, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(35, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AcceptInvitation));
        builder.AddComponentParameter(36, "ChildContent", (RenderFragment)(content => content.AddContent(37, "Accept")));
        builder.CloseComponent();
    }

    /// <summary>
    /// These menu items mirror the sender's desktop Resend and Remove buttons and call the same
    /// handlers, with Remove styled as an error.
    /// </summary>
    private void BuildMobileMenuActions(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MenuItem>(39);
        builder.AddComponentParameter(40, "DisplayType", (DisplayType?)DisplayType.Tertiary);
        builder.AddComponentParameter(41, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ResendInvite));
        builder.AddComponentParameter(42, "ChildContent", (RenderFragment)(content => content.AddContent(43, "Resend Invite")));
        builder.CloseComponent();

        builder.OpenComponent<MenuItem>(45);
        builder.AddComponentParameter(46, "DisplayType", (DisplayType?)DisplayType.Error);
        builder.AddComponentParameter(47, "Icon", (IconType?)IconType.Trash);
        builder.AddComponentParameter(48, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RevokeAccess));
        builder.AddComponentParameter(49, "ChildContent", (RenderFragment)(content => content.AddContent(50, "Remove")));
        builder.CloseComponent();
    }

    /// <summary>
    /// These are icon-only versions of the recipient's Reject (Close icon) and Accept (Check icon),
    /// wired to the same handlers as the desktop buttons.
    /// </summary>
    private void BuildMobileActions(RenderTreeBuilder builder)
    {
        builder.OpenComponent<IconButton>(52);
        builder.AddComponentParameter(53, "Icon", IconType.Close);
        builder.AddComponentParameter(54, "DisplayType", (DisplayType?)DisplayType.Secondary);
        builder.AddComponentParameter(55, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(56, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RejectInvitation));
        builder.CloseComponent();

        builder.OpenComponent<IconButton>(58);
        builder.AddComponentParameter(59, "Icon", IconType.Check);
        builder.AddComponentParameter(60, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(61, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(62, "Class", "border border-primary-300");
        builder.AddComponentParameter(63, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AcceptInvitation));
        builder.CloseComponent();
    }
}

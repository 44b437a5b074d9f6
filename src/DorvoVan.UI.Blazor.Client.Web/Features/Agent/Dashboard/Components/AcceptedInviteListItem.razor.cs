/*
 * Renders one row for an accepted invitation by giving the shared InvitationListItem an "Accepted"
 * label and two action fragments, one for wide layouts and one for the mobile menu. Review Data
 * and View Reports dispatch a SelectIndividualActionRequest through Fluxor with the invitation's
 * Id and a Feature value. Remove raises UpdateInvitation with the revoke-access flag set. The only
 * local state, _menuActive, decides whether the desktop fragment shows one overflow icon or the
 * three expanded buttons, while the mobile fragment always lists all three. Invitation must be set
 * before any action is clicked, because the handlers dereference it.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Invitations.InvitationListItem;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.User.Invitations.Actions.SelectIndividual;
using DorvoVan.UI.State.Features.User.Invitations.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Agent.Dashboard.Components;

/// <summary>
/// Components that displays the information of an invitation that has an Accepted status.
/// </summary>
public class AcceptedInviteListItem : ComponentBase
{
    // ---- parameters ---------------------------------------------------------

    /// <summary>
    /// Function that is invoked to update the invitation.
    /// </summary>
    [Parameter]
    public EventCallback<(Invitation Invitation, bool Revoke, bool RevokeAccess)> UpdateInvitation { get; set; }

    /// <summary>
    /// Invitation that is going to be displayed.
    /// </summary>
    [Parameter]
    public Invitation? Invitation { get; set; }

    /// <summary>
    /// The user id of the logged in user.
    /// </summary>
    [Parameter]
    public string? UserId { get; set; }

    // ---- dependency injection -----------------------------------------------

    /// <summary>
    /// <br> The Dispatcher to use to update the state. </br>
    /// </summary>
    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;

    // ---- local state --------------------------------------------------------

    private bool _menuActive;

    /// <summary>
    /// Toggle the menu.
    /// </summary>
    private void ToggleMenu() => _menuActive = !_menuActive;

    /// <summary>
    /// Remove Connect
    /// </summary>
    private void RevokeAccess() =>
        UpdateInvitation.InvokeAsync((Invitation!, false, true));

    /// <summary>
    /// Review Data
    /// </summary>
    private void ReviewData() =>
        Dispatcher.Dispatch(new SelectIndividualActionRequest
        {
            Feature = Feature.ReviewData,
            InvitationId = Invitation!.Id
        });

    /// <summary>
    /// View Report
    /// </summary>
    private void ViewReports() => Dispatcher.Dispatch(new SelectIndividualActionRequest
    {
        Feature = Feature.Reports,
        InvitationId = Invitation!.Id
    });

    // ---- rendering ----------------------------------------------------------

    /// <inheritdoc />
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The child component owns the row layout, and this component only supplies parameters and
        // fragments. Sequence numbers are fixed at each call site so Blazor's diff can match
        // frames across renders, even though RenderActions and RenderMobileMenuActions are
        // separate methods.
        builder.OpenComponent<InvitationListItem>(0);
        builder.AddComponentParameter(1, "Invitation", Invitation);
        builder.AddComponentParameter(2, "UserId", UserId);
        builder.AddAttribute(3, "Content", (RenderFragment)(content =>
            content.AddMarkupContent(4, "<span class=\"text-success-300\">Accepted</span>")));
        // Passing the method group makes a RenderFragment that runs whenever the child renders it,
        // so _menuActive is read at that moment rather than captured here. Sequence 32 follows the
        // 6–31 range used inside RenderActions.
        builder.AddAttribute(5, "Actions", (RenderFragment)RenderActions);
        builder.AddAttribute(32, "MobileMenuActions", (RenderFragment)RenderMobileMenuActions);
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders the desktop actions: either the expanded buttons or the menu toggle.
    /// </summary>
    private void RenderActions(RenderTreeBuilder actions)
    {
        // This is false by default, so the first render shows only the overflow icon. Clicking the
        // icon runs ToggleMenu, and the re-render that follows swaps in the three buttons below.
        // The early return keeps the icon from rendering alongside them.
        if (_menuActive)
        {
            actions.OpenComponent<Button>(6);
            actions.AddComponentParameter(7, "DisplayType", (DisplayType?)DisplayType.Tertiary);
            actions.AddComponentParameter(8, "Size", (Size?)Size.Medium);
            actions.AddComponentParameter(9, "Class", "mr-3.5 flex-shrink-0");
            // ReviewData and ViewReports differ only in the Feature value they send, and both
            // throw if Invitation is null because they read Invitation!.Id.
            actions.AddComponentParameter(10, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ReviewData));
            actions.AddAttribute(11, "ChildContent", (RenderFragment)(text => text.AddContent(12, "Review Data")));
            actions.CloseComponent();
            // This whitespace text node sits between the first two buttons, as markup would
            // produce, and none is emitted between the second and third.
            actions.AddMarkupContent(13, "\n            ");

            actions.OpenComponent<Button>(14);
            actions.AddComponentParameter(15, "DisplayType", (DisplayType?)DisplayType.Tertiary);
            actions.AddComponentParameter(16, "Size", (Size?)Size.Medium);
            actions.AddComponentParameter(17, "Class", "mr-3.5 flex-shrink-0");
            actions.AddComponentParameter(18, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewReports));
            actions.AddAttribute(19, "ChildContent", (RenderFragment)(text => text.AddContent(20, "View Reports")));
            actions.CloseComponent();

            actions.OpenComponent<Button>(21);
            actions.AddComponentParameter(22, "DisplayType", (DisplayType?)DisplayType.Link);
            actions.AddComponentParameter(23, "Size", (Size?)Size.Medium);
            actions.AddComponentParameter(24, "Class", "font-semibold text-danger-300 hover:text-danger-300 flex-shrink-0");
            // Remove goes through RevokeAccess, which reports (Invitation, false, true) to the
            // parent and changes nothing locally.
            actions.AddComponentParameter(25, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RevokeAccess));
            actions.AddAttribute(26, "ChildContent", (RenderFragment)(text => text.AddContent(27, "Remove")));
            actions.CloseComponent();
            return;
        }

        actions.OpenComponent<IconButton>(28);
        actions.AddComponentParameter(29, "Icon", IconType.MoreVertical);
        actions.AddComponentParameter(30, "DisplayType", (DisplayType?)DisplayType.Tertiary);
        actions.AddComponentParameter(31, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleMenu));
        actions.CloseComponent();
    }

    /// <summary>
    /// Renders the menu items shown on mobile.
    /// </summary>
    private void RenderMobileMenuActions(RenderTreeBuilder menu)
    {
        // The mobile menu is built without checking _menuActive, so it offers Review Data, View
        // Reports and Remove on every render.
        menu.OpenComponent<MenuItem>(33);
        menu.AddComponentParameter(34, "HighlightType", (DisplayType?)DisplayType.Tertiary);
        menu.AddComponentParameter(35, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ReviewData));
        menu.AddAttribute(36, "ChildContent", (RenderFragment)(text => text.AddContent(37, "Review Data")));
        menu.CloseComponent();
        menu.AddMarkupContent(38, "\n        ");

        menu.OpenComponent<MenuItem>(39);
        menu.AddComponentParameter(40, "HighlightType", (DisplayType?)DisplayType.Tertiary);
        menu.AddComponentParameter(41, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewReports));
        menu.AddAttribute(42, "ChildContent", (RenderFragment)(text => text.AddContent(43, "View Reports")));
        menu.CloseComponent();
        menu.AddMarkupContent(44, "\n        ");

        // The pt-2.5 border-t classes set Remove apart from the two navigation items with a top
        // rule.
        menu.OpenComponent<MenuItem>(45);
        menu.AddComponentParameter(46, "Class", "pt-2.5 border-t");
        menu.AddComponentParameter(47, "HighlightType", (DisplayType?)DisplayType.Tertiary);
        menu.AddComponentParameter(48, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RevokeAccess));
        menu.AddAttribute(49, "ChildContent", (RenderFragment)(text =>
            text.AddMarkupContent(50, "<span class=\"text-danger-300\">Remove</span>")));
        menu.CloseComponent();
    }
}

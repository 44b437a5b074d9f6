/*
 * Shows one invitation from the single-invitation store and lets the signed-in user accept or
 * decline it. While the store is loading it shows a loader; with no invitation it shows an error
 * line; otherwise it shows a description built from the invitation's status, the sender's name and
 * text chosen by the user's role. Accept and Decline both dispatch the same resolve request with a
 * different Accepted flag and await its result task. On success a local flag is set and a snackbar
 * appears. After that, or when the invitation is not pending, a single Continue To App button
 * replaces the two, and it dispatches navigation to the homepage.
 */
using System.Security;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Actions.NavigateToHomepage;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Invitations.Enums;
using DorvoVan.UI.State.Features.User.Invitations.Models;
using DorvoVan.UI.State.Features.User.SingleInvitation.Actions.ResolveInvitationWithToken;
using DorvoVan.UI.State.Features.User.SingleInvitation.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using IUserStateLoader =
    DorvoVan.UI.State.Infrastructure.Loading.Abstractions.IStateLoader<DorvoVan.UI.State.Features.User.Core.Store.UserState>;

namespace DorvoVan.UI.Blazor.Client.Web.Features.User.Invitation.Components;

public class InvitationPanel : StatefulComponent
{
    [Inject]
    public IState<SingleInvitationState> SingleInvitationState { get; set; } = null!;

    [Inject]
    public IUserStateLoader UserState { get; set; } = null!;

    [Inject]
    public IUserIdentityResolver UserIdentityResolver { get; set; } = null!;

    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;

    [Inject]
    public ISnackbarService SnackbarService { get; set; } = null!;

    [Inject]
    public NavigationManager Navigator { get; set; } = null!;

    /// <summary>
    /// Kept only in this component, not in the store; once true it stays true for the component's
    /// lifetime and swaps the response buttons for Continue To App.
    /// </summary>
    private bool _invitationResolved = false;

    private DorvoVan.UI.State.Features.User.Invitations.Models.Invitation? Invitation => SingleInvitationState.Value.Invitation;

    /// <summary>
    /// A null Invitation gives a null status, which is not equal to Pending, so a missing
    /// invitation counts as invalid.
    /// </summary>
    private bool InvitationValid => Invitation?.Status == InvitationStatusType.Pending;

    /// <summary>
    /// With a pending invitation from a sender named Sam and the individual role, the text reads
    /// "You have received an invitation from Sam.", then the individual sentence, then " You can
    /// respond to the invite below."; a null role text adds nothing.
    /// </summary>
    private string Description
        => !InvitationValid  ? "This invitation is no longer valid" :
            $"You have received an invitation from {Invitation?.SenderName}. " +
            $"{RoleSpecificText}" +
            $" You can respond to the invite below.";

    private string? RoleSpecificText
    {
        get
        {
            // The role string comes from the user state's claims; the switch matches only the
            // exact strings "individual" and "agent", and any other role, including null, yields
            // null.
            var userRole = UserIdentityResolver.GetUserRole(UserState.Value.Claims);
            return userRole switch
            {
                "individual" => " If you accept, this person will have access to view your transaction data and tax reports.",
                "agent" => " If you accept, you will have access to view this persons transaction data and tax reports.",
                _ => null
            };
        }
    }

    private async Task AcceptInvitation()
    {
        // The request carries only the Accepted flag; which invitation it resolves is not set
        // here.
        var request = new ResolveInvitationWithTokenActionRequest
        {
            Accepted = true
        };

        Dispatcher.Dispatch(request);

        // Waits for the result task; on false the panel stays unchanged, and the buttons remain so
        // the user can try again.
        var success = await request.Result.Task;

        if (success)
        {
            OnResponseComplete(true);
        }
    }

    private async Task DeclineInvitation()
    {
        var request = new ResolveInvitationWithTokenActionRequest
        {
            Accepted = false
        };

        Dispatcher.Dispatch(request);

        var success = await request.Result.Task;

        if (success)
        {
            OnResponseComplete(false);
        }
    }

    /// <summary>
    /// Shared success step for both responses; accepted only chooses the wording "accepted" or
    /// "rejected" in the snackbar.
    /// </summary>
    private void OnResponseComplete(bool accepted)
    {
        _invitationResolved = true;

        SnackbarService.Add(
            $"You have successfully {(accepted ? "accepted" : "rejected")} this invitation",
            DisplayType.Info
        );

        // Requests a re-render so the button branch sees the new _invitationResolved value.
        StateHasChanged();
    }

    private void GoToApp()
    {
        Dispatcher.Dispatch(new NavigateToHomepageAction());
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mt-6");

        // Branch order matters: loading is checked first, so a null Invitation during loading
        // shows the loader rather than the error text.
        if (SingleInvitationState.Value.LoadingValue == LoadingValue.Loading)
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "flex justify-center");
            builder.OpenComponent<VerticalLoader>(4);
            builder.CloseComponent();
            builder.CloseElement();
        }
        else if (Invitation is null)
        {
            // Inserted as raw markup; it is a constant string, so no user data enters the HTML.
            builder.AddMarkupContent(5,
                "<p class=\"text-base text-center font-medium text-gray-800\">There was an error retrieving this invitation.</p>");
        }
        else
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "flex flex-col space-y-5");

            builder.OpenElement(8, "p");
            builder.AddAttribute(9, "class", "text-base font-medium text-gray-800");
            builder.AddContent(10, Description);
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "flex justify-between space-x-2");

            // Example: a declined invitation reloaded later has a non-Pending status, so the
            // description says it is no longer valid and only Continue To App is offered, even
            // though _invitationResolved is false.
            if (_invitationResolved || !InvitationValid)
            {
                builder.OpenComponent<Button>(13);
                builder.AddComponentParameter(14, "DisplayType", DisplayType.Success);
                builder.AddComponentParameter(15, "Size", Size.Medium);
                builder.AddComponentParameter(16, "FullWidth", true);
                builder.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, GoToApp));
                builder.AddAttribute(18, "ChildContent", (RenderFragment)(content => content.AddContent(19, "Continue To App")));
                builder.CloseComponent();
            }
            else
            {
                // Accept and Decline use their own sequence numbers (20 onward) so Blazor's
                // diffing treats them as distinct from the Continue button frames.
                builder.OpenComponent<Button>(20);
                builder.AddComponentParameter(21, "DisplayType", DisplayType.Success);
                builder.AddComponentParameter(22, "PrefixIcon", IconType.Check);
                builder.AddComponentParameter(23, "Size", Size.Medium);
                builder.AddComponentParameter(24, "FullWidth", true);
                builder.AddComponentParameter(25, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AcceptInvitation));
                builder.AddAttribute(26, "ChildContent", (RenderFragment)(content => content.AddContent(27, "Accept")));
                builder.CloseComponent();

                builder.OpenComponent<Button>(28);
                builder.AddComponentParameter(29, "DisplayType", DisplayType.Secondary);
                builder.AddComponentParameter(30, "PrefixIcon", IconType.Close);
                builder.AddComponentParameter(31, "Size", Size.Medium);
                builder.AddComponentParameter(32, "FullWidth", true);
                builder.AddComponentParameter(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeclineInvitation));
                builder.AddAttribute(34, "ChildContent", (RenderFragment)(content => content.AddContent(35, "Decline")));
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}

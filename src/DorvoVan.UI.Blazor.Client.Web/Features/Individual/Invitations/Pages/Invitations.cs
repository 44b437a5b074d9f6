/*
 * Renders the individual's invitations page and turns its buttons into modal prompts and
 * dispatched state actions. BuildRenderTree reads InvitationsState and shows one of three views: a
 * loader until loading finishes, an empty-state invite prompt when there are no invitations, or an
 * alert plus lists of received, sent and accepted invitations. List items call back into
 * UpdateInvitation, which may ask for confirmation before dispatching a
 * ResolveInvitationActionRequest. InviteAgent collects details in a modal, dispatches a
 * SaveInvitationActionRequest and awaits its Result task before showing a success snackbar. UserId
 * is resolved from the user's claims on every access and is used both for rendering and as the
 * sender of saved invitations.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual;
using DorvoVan.UI.Blazor.Client.Web.Common.Modals;
using DorvoVan.UI.Blazor.Client.Web.Common.Modals.ConfirmationModal;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Invitations.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Invitations.Modals.InviteAgent;
using DorvoVan.UI.Blazor.Components.Common.Alert;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Common.Portlet;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Invitations.Actions.ResolveInvitation;
using DorvoVan.UI.State.Features.User.Invitations.Actions.SaveInvitation;
using DorvoVan.UI.State.Features.User.Invitations.Models;
using DorvoVan.UI.State.Features.User.Invitations.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Invitations.Pages;

/// <summary>
///   A page where individuals can manage their invitations with Tax Professionals.
/// </summary>
[Route("/individual/invitations")]
[Layout(typeof(IndividualLayout))]
public partial class Invitations : StatefulComponent
{
	#region Injections

	[Inject]
	public IStateLoader<InvitationsState> InvitationsState { get; set; } = default!;

	[Inject]
	public IStateLoader<UserState> UserState { get; set; } = default!;

	[Inject]
	public IStateLoader<IndividualState> IndividualState { get; set; } = default!;

	[Inject]
	public IUserIdentityResolver IdentityResolver { get; set; } = default!;

	[Inject]
	public IDispatcher Dispatcher { get; set; } = default!;

	[Inject]
	public IModalService ModalService { get; set; } = default!;

	[Inject]
	public ISnackbarService SnackbarService { get; set; } = default!;

	[Inject]
	public IRouting Routing { get; set; } = default!;

	#endregion

	#region Computed Properties

	/// <summary>
	///   The ID of the signed-in user.
	/// </summary>
	private string UserId => IdentityResolver.GetUserId(UserState.Value.Claims);

	#endregion

	#region Methods

	/// <summary>
	///   Updates a given <see cref="invitation"/> by accepting or denying it.
	/// </summary>
	///
	/// <param name="args">
	///   - <see cref="invitation"/>: the Invitation object to be updated.
	///   - <see cref="update"/>: whether to accept (<see langword="true"/>) or deny the Invitation object.
	///   - <see cref="confirmRemove"/>: whether or not a prompt is needed to remove the Invitation object.
	/// </param>
	private async Task UpdateInvitation((Invitation invitation, bool update, bool confirmRemove) args)
	{
		// Only removals that the list item flags ask for confirmation; both branches send the same
		// request, so the prompt only decides whether anything is sent.
		if (args.confirmRemove)
		{
			var parameters = new ConfirmationParameters(
				"Removing invitation",
				"Removing an invitation is permanent! To undo, a new invitation will be need to be sent. Are you sure you want to continue?",
				"Remove");

			// The awaited bool is the user's answer; false leaves the invitation untouched and
			// nothing is dispatched.
			var remove = await ModalService.Show<ConfirmationModal, ConfirmationParameters, bool>(
				parameters,
				DefaultOptions.StandardHideCloseButton);

			if (remove)
			{
				Dispatcher.Dispatch(new ResolveInvitationActionRequest
				{
					InvitationId = args.invitation.Id,
					Accepted = args.update
				});
			}
		}
		else
		{
			// Without a prompt, for example when accepting, the request goes out immediately with
			// Accepted taken from the tuple.
			Dispatcher.Dispatch(new ResolveInvitationActionRequest
			{
				InvitationId = args.invitation.Id,
				Accepted = args.update
			});
		}
	}

	/// <summary>
	///   Opens the invite modal, empty for a new invitation or filled from a sent one to send it
	///   again, and saves the invitation unless the modal was canceled.
	/// </summary>
	private async Task InviteAgent(Invitation? invitation)
	{
		// For a new invitation (null) the sender defaults to the individual's full name and both
		// recipient fields start as empty strings; for a resend all three values are copied from
		// the existing invitation so the modal opens filled in.
		var modalParameters = new Parameters(
			invitation?.SenderName ?? IndividualState.Value.FullName,
			invitation?.RecipientName ?? string.Empty,
			invitation?.RecipientEmail ?? string.Empty);
		// The width is a set of responsive CSS classes: two thirds of the width by default,
		// narrowing to one third and then one quarter on larger screens.
		var modalOptions = new DorvoVan.UI.Blazor.Components.Services.Modal.Configuration.ModalOptions
		{
			Width = "w-2/3 lg:w-1/3 2xl:w-1/4"
		};

		var modalResult = await ModalService.Show<InviteAgentModal, Parameters, Result>(modalParameters, modalOptions);
		// A canceled modal returns early, so no request is built and no snackbar is shown.
		if (modalResult.Canceled)
			return;

		// A resend keeps the existing Id and sets ExistingInvitation, so it refers to the same
		// invitation; a new one gets a fresh Guid.
		var request = new SaveInvitationActionRequest
		{
			ExistingInvitation = invitation != null,
			Id = invitation?.Id ?? Guid.NewGuid(),
			RecipientEmail = modalResult.RecipientEmail,
			RecipientName = modalResult.RecipientName,
			SenderName = modalResult.SenderName,
			SenderId = UserId
		};
		Dispatcher.Dispatch(request);

		// The snackbar waits for whoever handles the action to complete Result; a false result
		// shows nothing here, and a faulted task rethrows out of this method.
		if (await request.Result.Task)
		{
			SnackbarService.Add("Invite successfully sent", DisplayType.Success);
		}
	}

	#endregion

	#region Rendering

	/// <inheritdoc/>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Sequence numbers are fixed literals because Blazor's diffing matches frames by them;
		// each call site must keep its own constant, and they must not be computed at run time.
		builder.OpenComponent<PageTitle>(0);
		builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
			title.AddContent(2, Routing.TitleForRoute("/individual/invitations"))));
		builder.CloseComponent();

		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "bg-gray-100 flex flex-col h-screen px-4 md:px-8 pt-4 md:pt-7 pb-8");
		builder.AddMarkupContent(6, "<div class=\"text-2xl font-semibold\">Tax Professional Access</div>");

		// Any loading value other than Loaded shows the loader; the else-if tests the exact
		// opposite, so exactly one branch renders.
		if (InvitationsState.Value.LoadingValue != LoadingValue.Loaded)
		{
			builder.OpenElement(7, "div");
			builder.AddAttribute(8, "class", "flex flex-grow items-center justify-center");
			builder.OpenComponent<VerticalLoader>(9);
			builder.CloseComponent();
			builder.CloseElement();
		}
		else if (InvitationsState.Value.LoadingValue == LoadingValue.Loaded)
		{
			// With no invitations at all, the page shows a full-height prompt whose only action
			// starts a new invitation.
			if (!InvitationsState.Value.HasInvitations)
			{
				builder.OpenElement(10, "div");
				builder.AddAttribute(11, "class", "mt-6 bg-white flex flex-col justify-center items-center flex-grow");
				builder.AddMarkupContent(12, "<div><img src=\"assets/individual/invitations/invite.svg\" alt=\"Robot accountant holding a calculator\"></div>");
				builder.AddMarkupContent(13, "<div class=\"text-2xl font-semibold mt-6\">Invite Your Tax Professional</div>");
				builder.AddMarkupContent(14, "<div class=\"text-lg font-regular text-gray-900 mt-2 px-6 text-center\">Let your accountant review and easily download your tax reports</div>");

				builder.OpenElement(15, "div");
				builder.AddAttribute(16, "class", "mx-auto mt-8");
				builder.OpenComponent<Button>(17);
				builder.AddComponentParameter(18, "DisplayType", (DisplayType?)DisplayType.Primary);
				builder.AddComponentParameter(19, "PrefixIcon", (IconType?)IconType.Plus);
				builder.AddComponentParameter(20, "Size", (Size?)Size.Large);
				builder.AddComponentParameter(21, "FullWidth", true);
				// Passing null makes InviteAgent open an empty modal and create a new invitation.
				builder.AddComponentParameter(22, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => InviteAgent(null)));
				builder.AddAttribute(23, "ChildContent", (RenderFragment)(content =>
					content.AddContent(24, "Invite Tax Professional")));
				builder.CloseComponent();
				builder.CloseElement();

				builder.CloseElement();
			}
			else
			{
				builder.OpenElement(25, "div");
				builder.AddAttribute(26, "class", "mt-6");

				// When invitations exist, this alert keeps the new-invitation action available
				// above the list.
				builder.OpenComponent<ActionAlert>(27);
				builder.AddComponentParameter(28, "HeaderTextClass", "text-gray-950");
				builder.AddComponentParameter(29, "HeaderText", "Invite Your Tax Professional");
				builder.AddComponentParameter(30, "Icon", (IconType?)IconType.UserPlus);
				builder.AddComponentParameter(31, "BodyText", "Let your accountant review and easily download your tax reports.");
				builder.AddComponentParameter(32, "DisplayType", (DisplayType?)DisplayType.Primary);
				builder.AddComponentParameter(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => InviteAgent(null)));
				builder.CloseComponent();

				builder.OpenComponent<Portlet>(35);
				builder.AddComponentParameter(36, "Class", "my-6");
				builder.AddComponentParameter(37, "Divider", true);
				builder.AddComponentParameter(38, "HeaderText", "Tax Professional Shared Access");
				builder.AddAttribute(39, "Body", (RenderFragment)(body =>
				{
					// Received pending, sent pending and accepted invitations render in that
					// order; UserId is re-resolved from claims on each access inside these loops.
					foreach (var invitation in InvitationsState.Value.PendingReceivedInvitationsForUser(UserId))
					{
						body.OpenComponent<PendingInviteListItem>(40);
						body.AddComponentParameter(41, "Invitation", invitation);
						body.AddComponentParameter(42, "UserId", UserId);
						body.AddComponentParameter(43, "UpdateInvitation", EventCallback.Factory.Create<(Invitation, bool, bool)>(this, UpdateInvitation));
						// Keying by invitation Id lets Blazor keep each item's component instance
						// when invitations are added, removed or reordered, rather than reusing it
						// for a different invitation.
						body.SetKey(invitation.Id);
						body.CloseComponent();
					}

					foreach (var invitation in InvitationsState.Value.PendingSentInvitationsForUser(UserId))
					{
						body.OpenComponent<PendingInviteListItem>(44);
						body.AddComponentParameter(45, "Invitation", invitation);
						body.AddComponentParameter(46, "UserId", UserId);
						// Only sent pending items get the InviteAgent callback, which lets the
						// user resend an invitation with its details prefilled.
						body.AddComponentParameter(47, "InviteAgent", EventCallback.Factory.Create<Invitation>(this, InviteAgent));
						body.AddComponentParameter(48, "UpdateInvitation", EventCallback.Factory.Create<(Invitation, bool, bool)>(this, UpdateInvitation));
						body.SetKey(invitation.Id);
						body.CloseComponent();
					}

					// Unlike the pending lists, accepted invitations come from a property that
					// takes no UserId argument.
					foreach (var invitation in InvitationsState.Value.AcceptedInvitationsForUser)
					{
						body.OpenComponent<AcceptedInviteListItem>(49);
						body.AddComponentParameter(50, "Invitation", invitation);
						body.AddComponentParameter(51, "UserId", UserId);
						body.AddComponentParameter(52, "UpdateInvitation", EventCallback.Factory.Create<(Invitation, bool, bool)>(this, UpdateInvitation));
						body.SetKey(invitation.Id);
						body.CloseComponent();
					}
				}));
				builder.CloseComponent();

				builder.CloseElement();
			}
		}

		// Closes the outer page container opened before the title markup, so it wraps whichever of
		// the three views was rendered.
		builder.CloseElement();
	}

	#endregion
}

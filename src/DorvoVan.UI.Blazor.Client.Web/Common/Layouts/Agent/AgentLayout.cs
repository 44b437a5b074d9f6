/*
 * Builds the agent area shell, in this order: an analytics identity tracker, a top bar, a header
 * with the brand link, a status badge slot, support and profile menus, and then the routed page
 * body. It reads user, agent and invitation state through injected state loaders. The user's
 * claims are resolved into an id, an email and a verified flag. The badge slot shows one of two
 * things. An unverified email gets a warning badge that runs the confirm, dispatch, await,
 * snackbar flow in ShowSendVerificationEmailModal. Otherwise, pending invitations get badges that
 * navigate to the dashboard.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Agent.Header.Menus;
using DorvoVan.UI.Blazor.Client.Web.Common.Modals.ConfirmationModal;
using DorvoVan.UI.Blazor.Components.Common.Badge;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Common.TopBar;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Layout;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Components;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.Agent.Core.Store;
using DorvoVan.UI.State.Features.User.Core.Actions.ResendVerificationEmail;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Invitations.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System.Security.Claims;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Agent
{
    /// <summary>
    /// Nested inside AgentAuthLayout, so this layout's header and state reads only run after the
    /// agent policy has passed.
    /// </summary>
    [Layout(typeof(AgentAuthLayout))]
    public class AgentLayout : StatefulLayout
    {

        /// <summary>
        /// The snapshot in Value goes unchanged to the profile menu. Like the other injected
        /// properties, the framework assigns it before rendering; the null! initializer only
        /// silences nullable warnings.
        /// </summary>
        [Inject]
        public IStateLoader<AgentState> AgentState { get; set; } = null!;

        /// <summary>
        /// Its Value.Claims feed every identity lookup below and the analytics tracker.
        /// </summary>
        [Inject]
        public IStateLoader<UserState> UserState { get; set; } = null!;

        /// <summary>
        /// The invitations here are filtered by the current user id to produce the pending count.
        /// </summary>
        [Inject]
        public IStateLoader<InvitationsState> InvitationsState { get; set; } = null!;

        /// <summary>
        /// This is the navigator used by DisplayDashboardPage to reach the dashboard route.
        /// </summary>
        [Inject]
        public NavigationManager Navigator { get; set; } = null!;

        /// <summary>
        /// It turns the raw claims into a user id, an email and an email-verified flag on every
        /// read.
        /// </summary>
        [Inject]
        public IUserIdentityResolver IdentityResolver { get; set; } = null!;

        /// <summary>
        /// Only the display name is read, to build the brand icon's alt text.
        /// </summary>
        [Inject]
        public IAppConfig AppConfig { get; set; } = null!;

        /// <summary>
        /// It dispatches the resend-verification action after the user confirms.
        /// </summary>
        [Inject]
        public IDispatcher Dispatcher { get; set; } = null!;

        /// <summary>
        /// It shows the confirmation modal and returns the user's bool choice.
        /// </summary>
        [Inject]
        public IModalService ModalService { get; set; } = null!;

        /// <summary>
        /// It shows the success message once a resend completes with a true result.
        /// </summary>
        [Inject]
        public ISnackbarService SnackbarService { get; set; } = null!;

        [Inject]
        public NavigationManager NavigationManager { get; set; } = null!;

        /// <summary>
        /// This full-width column is sized to the small-viewport height (h-svh), with the header
        /// above and the page body below.
        /// </summary>
        private const string AgentLayoutWrapperClass = "flex flex-col w-screen h-svh";
        /// <summary>
        /// The gap between the badge, support menu and profile menu widens from the md breakpoint.
        /// </summary>
        private const string AgentLayoutActionsWrapperClass = "flex flex-row items-center space-x-3 md:space-x-6 pr-2";
        /// <summary>
        /// Only the wide-screen invite badge uses this class; the compact badge sets its own
        /// classes inline.
        /// </summary>
        private const string AgentLayoutBadgeClass = "flex items-center font-semibold text-base";

        /// <summary>
        /// The user id is re-resolved from the current claims on each access and serves only as the
        /// key for filtering invitations.
        /// </summary>
        private string UserId => IdentityResolver.GetUserId(UserState.Value.Claims);

        /// <summary>
        /// Recomputed on every access, so one render filters the invitations several times; the
        /// value can differ between reads only if state changes mid-render.
        /// </summary>
        private int PendingInviteCount => InvitationsState.Value.PendingReceivedInvitationsForUser(UserId).Count;

        /// <summary>
        /// Singular only for exactly one, e.g. 1 gives "You have 1 invite", 0 or 3 give "invites".
        /// </summary>
        private string InviteBadgeMessage => $"You have {PendingInviteCount} {(PendingInviteCount == 1 ? "invite" : "invites")}";

        /// <summary>
        /// The email is read fresh for the tooltip, the modal message and the snackbar, so all
        /// three show the address from the current claims.
        /// </summary>
        private string UserEmail => IdentityResolver.GetEmail(UserState.Value.Claims);

        private string EmailVerificationBadgeTooltipText => "Check your inbox to get the verification link we sent to " + UserEmail;

        /// <summary>
        /// This flag picks the badge branch at render time: false shows the verification warning,
        /// true allows the invite badges.
        /// </summary>
        private bool HasVerifiedEmail => IdentityResolver.HasVerifiedEmail(UserState.Value.Claims);

        /// <summary>
        /// The logo link and both invite badges lead to this same route.
        /// </summary>
        private void DisplayDashboardPage()
        {
            Navigator.NavigateTo("/agent/dashboard");
        }

        /// <summary>
        /// The steps must run in order: confirm, dispatch, await the action's own result, then
        /// report. Skipping the await would show the snackbar before the resend outcome is known.
        /// </summary>
        private async Task ShowSendVerificationEmailModal()
        {
            var title = "Send Verification Email";
            var message = "Send verification email to " + UserEmail + " ?";
            // The confirm button is labelled "Send" and styled as a primary action; the message
            // ends with the user's email followed by " ?".
            var confirmationParameters = new ConfirmationParameters(title, message, "Send", DisplayType.Primary);
            // Nothing is dispatched unless the user confirms; closing or cancelling the modal
            // returns false and ends here.
            var isConfirmed = await ModalService.Show<ConfirmationModal, ConfirmationParameters, bool>(confirmationParameters, DefaultOptions.Standard);

            if (!isConfirmed)
                return;

            // Each click creates a fresh request. The awaited Result belongs to this same
            // instance, so it must be the object that is dispatched.
            var action = new ResendVerificationEmailActionRequest();
            Dispatcher.Dispatch(action);

            // Waits for the effect to complete the action's result before reporting; a false
            // result shows no snackbar.
            var result = await action.Result.Task;

            if (result)
            {
                // The final text puts the current email between these two fragments.
                const string message1 = "Please check your email: ";
                const string message2 = " to confirm this change";

                SnackbarService.Add(message1 + UserEmail + message2, displayType: DisplayType.Success);
            }
        }

        /// <summary>
        /// The sequence numbers are fixed for each source position. Blazor's diffing matches frames
        /// by them across renders, so each must stay unique and unchanged; the branches below use
        /// disjoint ranges.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // Passes the current claims to the analytics tracker ahead of the visible layout,
            // re-rendered whenever user state changes.
            __builder.OpenComponent<IdentityTracker>(0);
            __builder.AddComponentParameter(1, "Claims", (object)UserState.Value.Claims);
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\n\n");
            // This wrapper opens here and closes only after Body, so the top bar, header and page
            // share one column.
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", AgentLayoutWrapperClass);
            __builder.OpenComponent<TopBar>(5);
            __builder.CloseComponent();
            __builder.AddMarkupContent(6, "\n\n    ");
            // The header's content is a logo link, a spacer, and then the action group.
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Layout.Header>(7);
            __builder.AddAttribute(8, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenElement(9, "a");
                __builder2.AddAttribute(10, "class", "pl-2");
                __builder2.AddAttribute(11, "href", "/agent/dashboard");
                __builder2.OpenElement(12, "img");
                __builder2.AddAttribute(13, "class", "w-8 h-8");
                __builder2.AddAttribute(14, "src", "/assets/common/brand-icon.svg");
                // For example, a display name of "Acme" would give the alt text "Acme Icon".
                __builder2.AddAttribute(15, "alt", AppConfig.AppDisplayName + " Icon");
                __builder2.CloseElement();
                __builder2.CloseElement();
                // The flex-grow spacer takes up the free width and pushes the action group to the
                // right edge.
                __builder2.AddMarkupContent(16, "\n\n        <div class=\"flex-grow\"></div>\n\n        \n        ");
                __builder2.OpenElement(17, "div");
                __builder2.AddAttribute(18, "class", AgentLayoutActionsWrapperClass);
                // Email verification takes priority: while unverified, the invitations badge is
                // not shown at all, even when invites are pending.
                if (!HasVerifiedEmail)
                {
                    __builder2.OpenComponent<Tooltip>(19);
                    // Raised z-index keeps the tooltip above the header content below it.
                    __builder2.AddComponentParameter(20, "Class", (object)"z-30");
                    __builder2.AddComponentParameter(21, "Content", (object)EmailVerificationBadgeTooltipText);
                    // Enum values are boxed as nullable types to match the badge and tooltip
                    // parameters, which are declared nullable.
                    __builder2.AddComponentParameter(22, "Placement", (object)(Placement?)Placement.Bottom);
                    __builder2.AddAttribute(23, "ChildContent", (RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<Badge>(24);
                        __builder3.AddComponentParameter(25, "Size", (object)(Size?)Size.Medium);
                        __builder3.AddComponentParameter(26, "BorderRadius", (object)(BorderRadius?)BorderRadius.Medium);
                        __builder3.AddComponentParameter(27, "DisplayType", (object)(DisplayType?)DisplayType.Warning);
                        // Clicking the warning badge opens the confirm-then-resend flow rather
                        // than sending immediately.
                        __builder3.AddComponentParameter(28, "OnClick", (object)EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(ShowSendVerificationEmailModal)));
                        __builder3.AddAttribute(29, "ChildContent", (RenderFragment)((__builder4) => {
                            __builder4.OpenElement(30, "div");
                            __builder4.AddAttribute(31, "class", "flex items-center text-base");
                            __builder4.OpenComponent<Icon>(32);
                            __builder4.AddComponentParameter(33, "Type", (object)IconType.Envelope);
                            __builder4.AddComponentParameter(34, "Size", (object)(Size?)Size.Small);
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(35, "\n                            ");
                            // Both spans are always emitted; the xs breakpoint decides which label
                            // is visible, "Verify Email" on wider screens and "Email" on the
                            // narrowest.
                            __builder4.AddMarkupContent(36, "<span class=\"ml-2 text-warning-400 hidden xs:flex\">Verify Email</span>\n                            ");
                            __builder4.AddMarkupContent(37, "<span class=\"ml-2 text-warning-400 xs:hidden\">Email</span>");
                            __builder4.CloseElement();
                        }));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                }
                else if (PendingInviteCount > 0)
                {
                    // Two copies of the invite badge: the full text version shows from the sm
                    // breakpoint up, the compact count-and-chevron version only below it.
                    __builder2.OpenElement(38, "div");
                    __builder2.AddAttribute(39, "class", "hidden sm:flex flex-row");
                    __builder2.OpenComponent<Badge>(40);
                    __builder2.AddComponentParameter(41, "Size", (object)(Size?)Size.Medium);
                    __builder2.AddComponentParameter(42, "BorderRadius", (object)(BorderRadius?)BorderRadius.Medium);
                    __builder2.AddComponentParameter(43, "DisplayType", (object)(DisplayType?)DisplayType.Success);
                    // Both invite badges lead to the dashboard, where pending invitations are
                    // handled.
                    __builder2.AddComponentParameter(44, "OnClick", (object)EventCallback.Factory.Create<MouseEventArgs>(this, new Action(DisplayDashboardPage)));
                    __builder2.AddAttribute(45, "ChildContent", (RenderFragment)((__builder3) => {
                        __builder3.OpenElement(46, "div");
                        __builder3.AddAttribute(47, "class", AgentLayoutBadgeClass);
                        __builder3.OpenComponent<Icon>(48);
                        __builder3.AddComponentParameter(49, "Type", (object)IconType.Envelope);
                        __builder3.AddComponentParameter(50, "Size", (object)(Size?)Size.Small);
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(51, "\n                            ");
                        __builder3.OpenElement(52, "span");
                        __builder3.AddAttribute(53, "class", "ml-2");
                        __builder3.AddContent(54, InviteBadgeMessage);
                        __builder3.CloseElement();
                        __builder3.CloseElement();
                    }));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(55, "\n                ");
                    __builder2.OpenElement(56, "div");
                    // Below sm this compact badge shows an envelope, the count and a chevron; for
                    // example, 3 pending shows an envelope, "3" and a right arrow.
                    __builder2.AddAttribute(57, "class", "sm:hidden flex-row");
                    __builder2.OpenComponent<Badge>(58);
                    __builder2.AddComponentParameter(59, "Size", (object)(Size?)Size.Medium);
                    __builder2.AddComponentParameter(60, "DisplayType", (object)(DisplayType?)DisplayType.Success);
                    __builder2.AddComponentParameter(61, "BorderRadius", (object)(BorderRadius?)BorderRadius.Medium);
                    __builder2.AddComponentParameter(62, "OnClick", (object)EventCallback.Factory.Create<MouseEventArgs>(this, new Action(DisplayDashboardPage)));
                    __builder2.AddAttribute(63, "ChildContent", (RenderFragment)((__builder3) => {
                        __builder3.OpenElement(64, "div");
                        __builder3.AddAttribute(65, "class", "flex items-center font-semibold text-base space-x-2");
                        __builder3.OpenComponent<Icon>(66);
                        __builder3.AddComponentParameter(67, "Type", (object)IconType.Envelope);
                        __builder3.AddComponentParameter(68, "Size", (object)(Size?)Size.Small);
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(69, "\n                            ");
                        __builder3.OpenElement(70, "span");
                        // The count is read again here, so it goes through the same filter as the
                        // wide badge's message.
                        __builder3.AddContent(71, (object)PendingInviteCount);
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(72, "\n                            ");
                        __builder3.OpenComponent<Icon>(73);
                        __builder3.AddComponentParameter(74, "Type", (object)IconType.ChevronRight);
                        __builder3.AddComponentParameter(75, "Size", (object)(Size?)Size.Small);
                        __builder3.CloseComponent();
                        __builder3.CloseElement();
                    }));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                }
                // The support and profile menus appear in every branch, after whatever badge was
                // shown.
                __builder2.OpenComponent<SupportMenu>(76);
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(77, "\n            ");
                __builder2.OpenComponent<ProfileMenu>(78);
                // The profile menu takes the current state snapshots as parameters, so it
                // re-renders with this layout when either store changes.
                __builder2.AddComponentParameter(79, "AgentStateValue", (object)AgentState.Value);
                __builder2.AddComponentParameter(80, "UserStateValue", (object)UserState.Value);
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(81, "\n\n    \n    ");
            // Page content sits below the header inside the full-screen column wrapper.
            __builder.AddContent(82, Body);
            // This closes the wrapper div opened before the top bar, after the page body.
            __builder.CloseElement();
        }
    }
}

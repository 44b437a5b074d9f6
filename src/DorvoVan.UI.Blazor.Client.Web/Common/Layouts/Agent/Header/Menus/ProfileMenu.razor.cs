/*
 * Renders the agent's profile dropdown, opened by an avatar showing the agent's initials. The
 * Menu's header shows the agent's full name and an email read from the user's claims, its items
 * link to settings and outside pages or open the feature board, and its footer logs the user out.
 * Each section is a separate render method passed to Menu as a fragment, and all of them draw on
 * the two state parameters and the injected services. The Menu instance is captured in MenuRef so
 * that the avatar's click can toggle it.
 */
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Common.Profile;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Canny;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Extensions;
using DorvoVan.UI.Infrastructure.Security.Providers;
using DorvoVan.UI.State.Features.Agent.Core.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Agent.Header.Menus
{
    public class ProfileMenu : ComponentBase
    {
        [Inject] public NavigationManager Navigator { get; set; }
        [Inject] public IHostAuthenticationStateProvider AuthenticationStateProvider { get; set; }
        [Inject] public IUserIdentityResolver IdentityResolver { get; set; }
        [Inject] public ICannyService CannyService { get; set; }

        [Parameter] public AgentState AgentStateValue { get; set; }
        [Parameter] public UserState UserStateValue { get; set; }

        /// <summary>
        /// Set by the reference capture in BuildRenderTree and read by RenderExpander to wire the
        /// avatar's click to ToggleExpand.
        /// </summary>
        private Menu MenuRef;

        /// <summary>
        /// The header's bottom border and the footer's top border separate them from the item list,
        /// and the email class truncates long addresses with an ellipsis.
        /// </summary>
        private const string MenuHeaderWrapperClass = "py-2.5 border-b cursor-default";
        private const string MenuHeaderClass = "flex flex-col w-full";
        private const string MenuHeaderNameClass = "font-medium space-x-1";
        private const string MenuHeaderEmailClass = "text-gray-800 truncate text-ellipsis";
        private const string MenuFooterClass = "py-2.5 font-medium border-t";

        /// <summary>
        /// Passes the user's claims to the Canny service, so UserStateValue must be set by the time
        /// Feature Request is clicked.
        /// </summary>
        private void NavigateToCannyBoard()
        {
            this.CannyService.GoToCannyBoard(this.UserStateValue.Claims);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The render methods below use sequence numbers 2 to 4, 6 to 18, 20 to 44 and 46 to
            // 50, which fill the gaps between the numbers used here.
            builder.OpenComponent<Menu>(0);
            // The bool that Menu passes in is ignored, so the same RenderExpander fragment is
            // returned whatever its value.
            builder.AddAttribute(1, "Expander", new RenderFragment<bool>(expanded => this.RenderExpander));
            builder.AddAttribute(5, "Header", new RenderFragment(this.RenderHeader));
            builder.AddAttribute(19, "Items", new RenderFragment(this.RenderItems));
            builder.AddAttribute(45, "Footer", new RenderFragment(this.RenderFooter));
            builder.AddComponentReferenceCapture(51, menu => this.MenuRef = (Menu)menu);
            builder.CloseComponent();
        }

        private void RenderExpander(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Avatar>(2);
            builder.AddComponentParameter(3, "Initials", this.AgentStateValue.Initials);
            // The method group is read from MenuRef when this fragment renders, so MenuRef must
            // already hold the Menu instance at that point.
            builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, this.MenuRef.ToggleExpand));
            builder.CloseComponent();
        }

        private void RenderHeader(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MenuItem>(6);
            builder.AddComponentParameter(7, "Class", MenuHeaderWrapperClass);
            // The header item is marked non-clickable and only displays the name and email.
            builder.AddComponentParameter(8, "Clickable", false);
            builder.AddAttribute(9, "ChildContent", new RenderFragment(content =>
            {
                content.OpenElement(10, "div");
                content.AddAttribute(11, "class", MenuHeaderClass);
                content.OpenElement(12, "div");
                content.AddAttribute(13, "class", MenuHeaderNameClass);
                content.AddContent(14, this.AgentStateValue.FullName);
                content.CloseElement();
                content.AddMarkupContent(15, "\n                ");
                content.OpenElement(16, "div");
                content.AddAttribute(17, "class", MenuHeaderEmailClass);
                // The email comes from the user's claims through the identity resolver, while the
                // name above comes from the agent state.
                content.AddContent(18, this.IdentityResolver.GetEmail(this.UserStateValue.Claims));
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();
        }

        private void RenderItems(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MenuItem>(20);
            builder.AddComponentParameter(21, "Icon", IconType.Settings);
            // Settings is the only in-app route in this menu and the only item that sets Target,
            // here to Self.
            builder.AddComponentParameter(22, "Link", "/agent/settings");
            builder.AddComponentParameter(23, "Target", Target.Self);
            builder.AddAttribute(24, "ChildContent", new RenderFragment(content => content.AddContent(25, "Settings")));
            builder.CloseComponent();
            builder.AddMarkupContent(26, "\n        ");

            builder.OpenComponent<MenuItem>(27);
            builder.AddComponentParameter(28, "Icon", IconType.DocumentText);
            builder.AddComponentParameter(29, "Link", "https://www.taxtool.example/crypto-tax-accountants");
            builder.AddAttribute(30, "ChildContent", new RenderFragment(content => content.AddContent(31, "Crypto Tax Professionals")));
            builder.CloseComponent();
            builder.AddMarkupContent(32, "\n        ");

            builder.OpenComponent<MenuItem>(33);
            builder.AddComponentParameter(34, "Icon", IconType.LightBulb);
            // This item uses OnClick instead of Link, so the Canny service decides the destination
            // at click time.
            builder.AddComponentParameter(35, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, this.NavigateToCannyBoard));
            builder.AddAttribute(36, "ChildContent", new RenderFragment(content => content.AddContent(37, "Feature Request")));
            builder.CloseComponent();
            builder.AddMarkupContent(38, "\n        ");

            builder.OpenComponent<MenuItem>(39);
            builder.AddComponentParameter(40, "Icon", IconType.Gift);
            builder.AddComponentParameter(41, "Link", "https://www.taxtool.example/affiliate-program");
            // Only this item sets a display type, Secondary, which sets it apart from the rest.
            builder.AddComponentParameter(42, "DisplayType", DisplayType.Secondary);
            builder.AddAttribute(43, "ChildContent", new RenderFragment(content => content.AddContent(44, "Invite friends and Earn $$$")));
            builder.CloseComponent();
        }

        private void RenderFooter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MenuItem>(46);
            builder.AddComponentParameter(47, "Class", MenuFooterClass);
            // The lambda defers the logout until the click, and Logout receives the authentication
            // state provider along with the navigator.
            builder.AddComponentParameter(48, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => this.Navigator.Logout(this.AuthenticationStateProvider)));
            builder.AddAttribute(49, "ChildContent", new RenderFragment(content => content.AddContent(50, "Log out")));
            builder.CloseComponent();
        }
    }
}

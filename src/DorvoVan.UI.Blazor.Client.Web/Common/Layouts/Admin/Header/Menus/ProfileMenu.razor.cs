/*
 * Renders the admin header's profile menu. An avatar expander shows initials taken from the user's
 * email, and a non-clickable header item shows the full email. The items slot is empty, and a
 * footer "Log out" item calls AuthenticationExtensions.Logout with the injected navigator and
 * authentication state provider. Email is read again on each access, from the claims in the loaded
 * UserState via the identity resolver. The avatar's click toggles the Menu held in MenuRef, which
 * the reference capture fills.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Common.Profile;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Extensions;
using DorvoVan.UI.Infrastructure.Security.Providers;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Admin.Header.Menus;

public class ProfileMenu : StatefulComponent
{
    [Inject] public NavigationManager Navigator { get; set; }

    [Inject] public IHostAuthenticationStateProvider AuthenticationStateProvider { get; set; }

    [Inject] public IUserIdentityResolver IdentityResolver { get; set; }

    [Inject] public IStateLoader<UserState> UserState { get; set; }

    /// <summary>
    /// Marked non-null, though it is only assigned by the reference capture when the Menu is
    /// rendered.
    /// </summary>
    private Menu MenuRef = null!;
    private string Email => IdentityResolver.GetEmail(UserState.Value.Claims);
    /// <summary>
    /// Keeps the first two characters returned by GetInitials("."). The range slice requires at
    /// least two characters and throws otherwise.
    /// </summary>
    private string Initials => Email.GetInitials(".")[..2];

    private const string MenuHeaderWrapperClass = "py-2.5 border-b cursor-default";
    private const string MenuHeaderClass = "flex flex-col w-full";
    private const string MenuHeaderNameClass = "font-medium space-x-1";
    private const string MenuHeaderEmailClass = "text-gray-800 truncate text-ellipsis";
    private const string MenuFooterClass = "py-2.5 font-medium border-t";

    /// <summary>
    /// Sequence numbers here, including those in RenderExpander, are fixed and unique so Blazor can
    /// diff renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Menu>(0);
        __builder.AddAttribute(1, "Expander", (RenderFragment<bool>)(context => RenderExpander));
        __builder.AddAttribute(5, "Header", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<MenuItem>(6);
            __builder2.AddComponentParameter(7, "Class", MenuHeaderWrapperClass);
            // Clickable is false so the email header is display-only.
            __builder2.AddComponentParameter(8, "Clickable", false);
            __builder2.AddAttribute(9, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.OpenElement(10, "div");
                __builder3.AddAttribute(11, "class", MenuHeaderClass);
                __builder3.OpenElement(12, "div");
                __builder3.AddAttribute(13, "class", MenuHeaderEmailClass);
                __builder3.AddContent(14, Email);
                __builder3.CloseElement();
                __builder3.CloseElement();
            }));
            __builder2.CloseComponent();
        }));
        // An empty fragment, so the open menu contains only the email header and the log-out
        // footer.
        __builder.AddAttribute(15, "Items", (RenderFragment)(__builder2 => { }));
        __builder.AddAttribute(16, "Footer", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<MenuItem>(17);
            __builder2.AddComponentParameter(18, "Class", MenuFooterClass);
            // The callback is created with this component as its receiver, so the component is
            // notified when the logout handler runs.
            __builder2.AddComponentParameter(19, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this,
                    () => AuthenticationExtensions.Logout(Navigator, AuthenticationStateProvider)));
            __builder2.AddAttribute(20, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.AddContent(21, "Log out");
            }));
            __builder2.CloseComponent();
        }));
        // Stores the Menu instance so RenderExpander can wire the avatar click to its
        // ToggleExpand.
        __builder.AddComponentReferenceCapture(22, __value => MenuRef = (Menu)__value);
        __builder.CloseComponent();
    }

    /// <summary>
    /// Used as the Menu's Expander, with the bool context ignored. The avatar's OnClick is bound to
    /// the MenuRef instance current when this fragment renders.
    /// </summary>
    private void RenderExpander(RenderTreeBuilder __builder2)
    {
        __builder2.OpenComponent<Avatar>(2);
        __builder2.AddComponentParameter(3, "Initials", Initials);
        __builder2.AddComponentParameter(4, "OnClick",
            EventCallback.Factory.Create<MouseEventArgs>(this, MenuRef.ToggleExpand));
        __builder2.CloseComponent();
    }
}

/*
 * Renders Body only for callers who meet the "user" policy and otherwise renders RedirectToLogin
 * without parameters. UserLayout names this class as its outer layout.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.User;

public class UserAuthLayout : LayoutComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // AuthorizeView evaluates the policy against the cascading authentication state, so the
        // branch shown changes when that state changes.
        __builder.OpenComponent<AuthorizeView>(0);
        __builder.AddComponentParameter(1, "Policy", (object?)"user");
        __builder.AddAttribute(2, "Authorized", (RenderFragment<AuthenticationState>)((AuthenticationState context) => (RenderTreeBuilder __builder2) =>
        {
            __builder2.AddContent(3, Body);
        }));
        __builder.AddAttribute(4, "NotAuthorized", (RenderFragment<AuthenticationState>)((AuthenticationState context) => (RenderTreeBuilder __builder2) =>
        {
            // No Idp is passed here, unlike the support gate.
            __builder2.OpenComponent<RedirectToLogin>(5);
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}

/*
 * Wraps every page that uses this layout in an AuthorizeView bound to the "admin" policy. The page
 * body renders only for users who satisfy that policy, and anyone else gets a RedirectToLogin
 * component in its place.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Admin;

public class AdminAuthLayout : LayoutComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AuthorizeView>(0);
        builder.AddComponentParameter(1, "Policy", "admin");
        // Both fragments ignore the authentication state they receive, and the pass or fail
        // outcome alone picks which one renders.
        builder.AddAttribute(2, "Authorized", new RenderFragment<AuthenticationState>(state => content => content.AddContent(3, this.Body)));
        builder.AddAttribute(4, "NotAuthorized", new RenderFragment<AuthenticationState>(state => content =>
        {
            content.OpenComponent<RedirectToLogin>(5);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}

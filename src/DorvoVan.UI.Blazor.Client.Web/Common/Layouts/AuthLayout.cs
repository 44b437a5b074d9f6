/*
 * Gates the routed page behind the "user" authorization policy. AuthorizeView renders Body when
 * the policy passes and renders a RedirectToLogin component with no parameters when it fails.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts;

public class AuthLayout : LayoutComponentBase
{
    /// <summary>
    /// The integer arguments are sequence numbers that the Blazor diff uses to match frames between
    /// renders, so each one must stay tied to its position in this method.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<AuthorizeView>(0);
        __builder.AddComponentParameter(1, "Policy", (object?)"user");
        __builder.AddAttribute(2, "Authorized", (RenderFragment<AuthenticationState>)((AuthenticationState context) => (RenderTreeBuilder __builder2) =>
        {
            __builder2.AddContent(3, Body);
        }));
        __builder.AddAttribute(4, "NotAuthorized", (RenderFragment<AuthenticationState>)((AuthenticationState context) => (RenderTreeBuilder __builder2) =>
        {
            __builder2.OpenComponent<RedirectToLogin>(5);
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}

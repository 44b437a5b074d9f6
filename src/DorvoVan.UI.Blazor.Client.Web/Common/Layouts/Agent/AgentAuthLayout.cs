/*
 * Wraps each page using this layout in an AuthorizeView tied to the "agent" policy. Authorized
 * users get an ImpersonationChecker, given that same policy, with the page body after it. Anyone
 * else gets only a RedirectToLogin component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Agent
{
    public class AgentAuthLayout : LayoutComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<AuthorizeView>(0);
            // The policy string here and the PagePolicy below must stay equal.
            __builder.AddComponentParameter(1, "Policy", (object)"agent");
            __builder.AddAttribute(2, "Authorized", (Microsoft.AspNetCore.Components.RenderFragment<AuthenticationState>)((context) => (__builder2) => {
                __builder2.OpenComponent<Common.Components.ImpersonationChecker>(3);
                __builder2.AddComponentParameter(4, "PagePolicy", (object)"agent");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(5, "\n        ");
                // Body comes after the checker, so page content renders below its output.
                __builder2.AddContent(6, Body);
            }));
            __builder.AddAttribute(7, "NotAuthorized", (Microsoft.AspNetCore.Components.RenderFragment<AuthenticationState>)((context) => (__builder2) => {
                // Body is never rendered on this branch.
                __builder2.OpenComponent<Common.Components.RedirectToLogin>(8);
                __builder2.CloseComponent();
            }));
            // This closes the AuthorizeView opened first; the open and close calls must stay
            // paired.
            __builder.CloseComponent();
        }
    }
}

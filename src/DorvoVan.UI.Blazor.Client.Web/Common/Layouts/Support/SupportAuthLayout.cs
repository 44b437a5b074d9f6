/*
 * Gates support pages behind the "support" policy. It renders Body on success, and on failure
 * renders RedirectToLogin with its Idp parameter set to a fixed name.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Support;

public class SupportAuthLayout : LayoutComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<AuthorizeView>(0);
        __builder.AddComponentParameter(1, "Policy", (object?)"support");
        __builder.AddAttribute(2, "Authorized", (RenderFragment<AuthenticationState>)((AuthenticationState context) => (RenderTreeBuilder __builder2) =>
        {
            __builder2.AddContent(3, Body);
        }));
        __builder.AddAttribute(4, "NotAuthorized", (RenderFragment<AuthenticationState>)((AuthenticationState context) => (RenderTreeBuilder __builder2) =>
        {
            __builder2.OpenComponent<RedirectToLogin>(5);
            // Unlike the user and individual gates among these layouts, this one passes an Idp
            // value to RedirectToLogin.
            __builder2.AddComponentParameter(6, "Idp", (object?)"InternalGoogle");
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}

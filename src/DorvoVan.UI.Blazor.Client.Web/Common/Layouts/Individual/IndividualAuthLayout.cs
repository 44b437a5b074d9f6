/*
 * Admits the routed page only under the "individual" policy. When the policy passes, an
 * ImpersonationChecker that receives the same policy name as PagePolicy renders ahead of Body;
 * when it fails, RedirectToLogin renders instead. The layout derives from StatefulLayout and
 * injects loaders for user and individual state, which this render tree does not read itself.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual;

public class IndividualAuthLayout : StatefulLayout
{
    [Inject]
    public required IStateLoader<UserState> UserState { get; set; }

    [Inject]
    public required IStateLoader<IndividualState> IndividualState { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<AuthorizeView>(0);
        __builder.AddComponentParameter(1, "Policy", (object?)"individual");
        __builder.AddAttribute(2, "Authorized", (RenderFragment<AuthenticationState>)((AuthenticationState context) => (RenderTreeBuilder __builder2) =>
        {
            // ImpersonationChecker is a sibling placed before Body, so it renders on every
            // authorized view of the page, whatever Body contains.
            __builder2.OpenComponent<ImpersonationChecker>(3);
            __builder2.AddComponentParameter(4, "PagePolicy", (object?)"individual");
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(5, "\n        ");
            __builder2.AddContent(6, Body);
        }));
        __builder.AddAttribute(7, "NotAuthorized", (RenderFragment<AuthenticationState>)((AuthenticationState context) => (RenderTreeBuilder __builder2) =>
        {
            __builder2.OpenComponent<RedirectToLogin>(8);
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}

/*
 * Serves the invitation-acceptance route. When the query string carries both an invitation id and
 * a token, it dispatches a Fluxor request to load that invite once, at initialization. It then
 * renders a titled card whose heading uses the configured app display name, followed by the
 * InvitationPanel component, which receives no attributes from this page.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.User;
using DorvoVan.UI.Blazor.Client.Web.Features.User.Invitation.Components;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.User.SingleInvitation.Actions.LoadInviteWithToken;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.User.Invitation.Pages;

[Route("/invitations/accept")]
[Layout(typeof(UserLayout))]
public class Invitation : ComponentBase
{
    [Inject]
    public NavigationManager Navigator { get; set; } = null!;

    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;

    [Inject]
    public IRouting Routing { get; set; } = null!;
    
    [Inject]
    public IAppConfig AppConfig { get; set; } = null!;

    [Parameter, SupplyParameterFromQuery]
    public string? InvitationId { get; set; }

    [Parameter, SupplyParameterFromQuery]
    public string? Token { get; set; }

    protected override void OnInitialized()
    {
        // Both query values are required; if either key is absent nothing is dispatched, though
        // the title, card and panel still render.
        if (InvitationId is not null && Token is not null)
        {
            Dispatcher.Dispatch(new LoadInviteWithTokenActionRequest
            {
                InvitationId = InvitationId,
                Token = Token,
            });
        }

        base.OnInitialized();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The sequence numbers are fixed literals, one per call site, as the render-tree diff
        // expects; a new element needs its own unused number, never a reused or computed one.
        builder.OpenComponent<PageTitle>(0);
        // The title text is looked up from the same route string as the Route attribute, so
        // changing one without the other can leave the page with a mismatched title.
        builder.AddAttribute(1, nameof(PageTitle.ChildContent), (RenderFragment)(title =>
            title.AddContent(2, Routing.TitleForRoute("/invitations/accept"))));
        builder.CloseComponent();

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "w-96 md:w-104 p-8 bg-white rounded-lg shadow-lg");

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "space-y-3");

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "px-8 text-center text-2xl font-semibold text-gray-950");
        builder.AddMarkupContent(9, "New ");
        builder.AddContent(10, AppConfig.AppDisplayName);
        builder.AddMarkupContent(11, " Invitation!");
        builder.CloseElement();

        // Closes the space-y-3 wrapper, so InvitationPanel sits directly in the outer card rather
        // than inside the heading's spacing container.
        builder.CloseElement();

        builder.OpenComponent<InvitationPanel>(12);
        builder.CloseComponent();

        builder.CloseElement();
    }
}

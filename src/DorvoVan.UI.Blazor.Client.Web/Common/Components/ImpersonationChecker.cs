/*
 * After each render, reads the user's claims and, when they show impersonation, puts a warning
 * message in the top bar. An agent gets MessageWithNavLink unless PagePolicy is "agent", in which
 * case nothing is set. Other roles get the support message. Disposing the component clears the top
 * bar.
 */
using DorvoVan.UI.Blazor.Components.Services.TopBar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Components;

public class ImpersonationChecker : ComponentBase, IDisposable
{
    [Inject]
    public ITopBarService TopBarService { get; set; } = null!;

    [Inject]
    public IUserIdentityResolver IdentityResolver { get; set; } = null!;

    [Inject]
    public IStateLoader<UserState> UserState { get; set; } = null!;

    [Parameter]
    public string? PagePolicy { get; set; }

    /// <summary>
    /// This runs after every render, so SetContent may be called many times. When the user is not
    /// impersonating, the top bar is left as it is.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);

        var isImpersonating = IdentityResolver.IsImpersonating(UserState.Value.Claims);
        var isAgent = IdentityResolver.GetUserRole(UserState.Value.Claims) == "agent";

        if (isImpersonating)
        {
            if (isAgent && PagePolicy != "agent")
            {
                TopBarService.SetContent<MessageWithNavLink>("You are viewing your client's account.", DisplayType.Warning);
            }
            else if (!isAgent)
            {
                TopBarService.SetContent<Features.Support.TopBar.SupportUserTopBarMessage>("You are viewing a user's account.", DisplayType.Warning);
            }
        }
    }

    public void Dispose() => TopBarService.ClearContent();
}

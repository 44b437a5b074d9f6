/*
 * Routable root page, shown inside the user authentication layout, that receives an injected
 * loader for the user state.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.User;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Common;

[Route("/")]
[Layout(typeof(UserAuthLayout))]
public partial class Index
{
    [Inject] public IStateLoader<UserState> UserState { get; set; } = null!;
}

/*
 * Identifies the signed-in user to a feedback-board widget through JS interop, then navigates to
 * the board. GoToCannyBoard awaits IdentifyUser before navigating, so the identify call has
 * completed before the page changes. The user id and email both come from the claims through
 * IUserIdentityResolver, and the app id comes from configuration.
 */
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Security.Claims;

namespace DorvoVan.UI.Infrastructure.Canny;

public class CannyService(
  IJSRuntimeService jsRuntime,
  IUserIdentityResolver userIdentityResolver,
  NavigationManager navigationManager,
  IAppConfig appConfig
) : ICannyService
{
  private readonly IJSRuntimeService _jsRuntime = jsRuntime;
  private readonly IUserIdentityResolver _userIdentityResolver = userIdentityResolver;
  private readonly NavigationManager _navigationManager = navigationManager;
  private readonly IAppConfig _appConfig = appConfig;

  public string GetCannyUrl(string? path = null)
  {
    // path is appended as is; a null path gives the base URL ending in a slash.
    return $"https://feedback-board.example/{path}";
  }

  public async Task GoToCannyBoard(List<Claim> claims)
  {
    await IdentifyUser(claims);

    _navigationManager.NavigateTo(GetCannyUrl());
  }

  public async Task IdentifyUser(List<Claim> claims)
  {
    var email = _userIdentityResolver.GetEmail(claims);
    // The email doubles as the display name, so the widget shows the email address.
    var user = new
    {
      id = _userIdentityResolver.GetUserId(claims),
      email,
      name = email
    };

    var cannyAppId = _appConfig.CannyAppId;
    // Calls the global Canny function as Canny("identify", { appID, user }). The anonymous objects
    // are serialized with these exact property names.
    await _jsRuntime.InvokeVoidAsync("Canny", "identify", new { appID = cannyAppId, user });
  }
}

using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace DorvoVan.UI.Blazor.Client.Web.Common.SilentLogin;

/// <summary>
/// Renders nothing. SilentLoginService renews the session in a hidden frame that loads the app
/// again; in that frame this component tells the parent page that the sign-in has completed, and the
/// parent then calls SilentLoginService.SilentLoginSuccess.
/// </summary>
public class SilentLoginComponent : ComponentBase
{
    [Inject] public required IJSRuntime JSRuntime { get; set; }

    [Inject] public required ILogger<SilentLoginComponent> Logger { get; set; }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!firstRender)
            return;

        try
        {
            if (await JSRuntime.InvokeAsync<bool>("SilentLogin.isSilentLoginFrame"))
            {
                await JSRuntime.InvokeVoidAsync("SilentLogin.notifyParent");
            }
        }
        catch (JSException ex)
        {
            Logger.LogWarning("Javascript Error {Message}", ex.Message);
        }
    }
}

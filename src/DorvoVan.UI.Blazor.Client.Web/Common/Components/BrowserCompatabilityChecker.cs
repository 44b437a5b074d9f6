/*
 * Runs once when the component initialises. It calls a JavaScript isValidBrowser function and,
 * when that returns false, shows an orange outdated-browser warning through the top bar service.
 * It renders no markup of its own.
 */
using DorvoVan.UI.Blazor.Components.Services.TopBar;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Components;

public class BrowserCompatabilityChecker : ComponentBase
{
    private string _invalidBrowserMessage = "We’ve detected that you’re using an outdated browser. For the best experience, we recommend using FireFox or Chrome.";
    [Inject] public IJSRuntime JSRuntime { get; set; }
    [Inject] public ITopBarService TopBarService { get; set; }
    [Inject] public ILogger<BrowserCompatabilityChecker> Logger { get; set; }
    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        
        try
        {
            var result = await JSRuntime.InvokeAsync<bool>("isValidBrowser");
            if (!result)
            {
                TopBarService.SetContent(_invalidBrowserMessage, DisplayType.Orange);
            }
        }
        catch (JSException ex)
        {
            Logger.LogWarning("Javascript Error {Message}", ex.Message);
        }
    }
}

/*
 * Sends the user to "/unauthorized" on initialization, without forcing a full page load.
 */
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Components;

public class RedirectToUnauthorized : ComponentBase
{
    [Inject]
    public NavigationManager Navigator { get; set; } = null!;

    protected override void OnInitialized()
    {
        Navigator.NavigateTo("/unauthorized");
    }
}

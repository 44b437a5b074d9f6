/*
 * Handles the Fluxor EmailVerified action by logging it and, only when the current page path is
 * /individual/onboarding, starting a silent login. On any other page it does nothing, and it
 * always returns an already-finished task.
 */
using System.Linq;
using System.Threading.Tasks;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using DorvoVan.Messaging.UserAccountsManager;
using DorvoVan.UI.State.Services;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Realtime;

public class EmailVerifiedEffect : Effect<EmailVerified>
{
    private ILogger<EmailVerifiedEffect> _logger;

    private NavigationManager _navigationManager;

    private ISilentLoginService _silentLoginService;

    public EmailVerifiedEffect(ILogger<EmailVerifiedEffect> logger, NavigationManager navigationManager, ISilentLoginService silentLoginService)
    {
        _logger = logger;
        _navigationManager = navigationManager;
        _silentLoginService = silentLoginService;
    }


    public override Task HandleAsync(EmailVerified action, IDispatcher dispatcher)
    {
        _logger.LogWarning("[Realtime] - Event received for EmailVerified");

        if (_navigationManager.Uri.Replace(_navigationManager.BaseUri, "/").Split("?").FirstOrDefault() != "/individual/onboarding") return Task.CompletedTask;

        _silentLoginService.InitializeSilentLogin();

        return Task.CompletedTask;
    }
}

/*
 * Partner provider whose flow uses its own accounts step in place of the generic one. It reports a
 * fixed partner platform id, unlike the other providers here, which return null. Its welcome
 * texts, illustration and next-button text are all empty, no import method is set, and the
 * import-card click completes at once.
 */
using System.Collections.Immutable;
using System.Collections.Specialized;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Individual.Onboarding.Abstractions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Enums;
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;
using static DorvoVan.UI.State.Features.Individual.Onboarding.Store.Steps;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Partner.Services;

public class MetaMaskPartnerProvider : IPartnerProvider
{
    /// <summary>
    /// Created once per provider instance, so every call to Steps returns this same Step object in
    /// the third position.
    /// </summary>
    private readonly Step _metamaskAccountsStep = new()
    {
        Type = StepType.MetaMaskAccounts,
        NextStepDisplayType = NavigationDisplayType.Button,
        PreviousStepDisplayType = NavigationDisplayType.Icon,
        Name = "Connecting Sources",
        ShowHeader = true
    };

    public string Partner()
    {
        return "metamask";
    }

    public IImmutableList<IStep> Steps()
    {
        return new List<IStep>
        {
            CountryStep,
            PlatformPurposeStep,
            _metamaskAccountsStep,
            ConfirmEmailStep,
            FinishStep
        }.ToImmutableList();
    }

    public string WelcomeHeaderText()
    {
        return string.Empty;
    }

    public string WelcomeSubHeaderText()
    {
        return string.Empty;
    }

    public string IllustrationUrl()
    {
        return string.Empty;
    }

    public string NextButtonText()
    {
        return string.Empty;
    }

    public int? PartnerPlatformId()
    {
        return 395;
    }

    public PlatformImportMethod PartnerPlatformImportMethod()
    {
        return null;
    }

    public Task ImportCardOnClickMethod()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Ignores queryParams and returns only the partner marker with this provider's key.
    /// </summary>
    public string BuildRedirectQueryString(NameValueCollection queryParams)
    {
        return "?partner=" + Partner();
    }
}

/*
 * Partner provider that implements the interface directly instead of deriving from
 * BasicPartnerProvider, but with the same defaults: empty welcome texts and illustration, a
 * Continue button, no partner platform or import method, and a completed task for the import-card
 * click. Its flow differs only in order, because it puts the accounts step before the
 * platform-purpose step.
 */
using System.Collections.Immutable;
using System.Collections.Specialized;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Individual.Onboarding.Abstractions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using static DorvoVan.UI.State.Features.Individual.Onboarding.Store.Steps;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Partner.Services;

public class CoinRulePartnerProvider : IPartnerProvider
{
    public string Partner()
    {
        return "coinrule";
    }

    public IImmutableList<IStep> Steps()
    {
        return new List<IStep>
        {
            CountryStep,
            AccountsStep,
            PlatformPurposeStep,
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
        return "Continue";
    }

    public int? PartnerPlatformId()
    {
        return null;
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
    /// Ignores queryParams, so the result is always ?partner= followed by this provider's key.
    /// </summary>
    public string BuildRedirectQueryString(NameValueCollection queryParams)
    {
        return "?partner=" + Partner();
    }
}

/*
 * Partner provider whose onboarding replaces the generic accounts step with its own accounts step
 * and whose welcome texts are built from the configured app display name. It also carries a token
 * from the incoming query into the redirect query. The other members keep the defaults: no
 * illustration, no partner platform or import method, and a completed task for the import-card
 * click.
 */
using System.Collections.Immutable;
using System.Collections.Specialized;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Individual.Onboarding.Abstractions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Enums;
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using static DorvoVan.UI.State.Features.Individual.Onboarding.Store.Steps;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Partner.Services;

public class CoinStatsPartnerProvider : IPartnerProvider
{
    private readonly IAppConfig _appConfig;

    /// <summary>
    /// Built once per provider instance and placed in every list that Steps returns, so the same
    /// Step object is reused across calls.
    /// </summary>
    private readonly Step _coinStatsAccountsStep = new()
    {
        Type = StepType.CoinStatsAccounts,
        NextStepDisplayType = NavigationDisplayType.Button,
        PreviousStepDisplayType = NavigationDisplayType.Icon,
        Name = "Connecting Sources",
        ShowHeader = true
    };

    public CoinStatsPartnerProvider(IAppConfig appConfig)
    {
        _appConfig = appConfig;
    }

    public string Partner()
    {
        return "coinstats";
    }

    public IImmutableList<IStep> Steps()
    {
        return new List<IStep>
        {
            CountryStep,
            PlatformPurposeStep,
            _coinStatsAccountsStep,
            ConfirmEmailStep,
            FinishStep
        }.ToImmutableList();
    }

    public string WelcomeHeaderText()
    {
        return $"Friends of CoinStats,<br/> Welcome to {_appConfig.AppDisplayName}!";
    }

    public string WelcomeSubHeaderText()
    {
        return
            $"CoinStats and {_appConfig.AppDisplayName} have teamed up to make your crypto tax reporting easier. Get started by creating a DorvoVan account — Don’t worry, your CoinStats data will be automatically imported!";
    }

    public string IllustrationUrl()
    {
        return string.Empty;
    }

    public string NextButtonText()
    {
        return "Get Started";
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

    public string BuildRedirectQueryString(NameValueCollection queryParams)
    {
        string result = "?partner=" + Partner();
        // GetValues yields null when the key is absent, and the null-conditional with
        // FirstOrDefault turns that, or an empty array, into null. When there are several values,
        // only the first is kept.
        string partnerToken = queryParams.GetValues("partnerToken")?.FirstOrDefault();
        if (partnerToken != null)
        {
            // The value is appended as it is. With partnerToken=abc, the result is ?partner=
            // followed by the key and then &partnerToken=abc.
            result += "&partnerToken=" + partnerToken;
        }
        return result;
    }
}

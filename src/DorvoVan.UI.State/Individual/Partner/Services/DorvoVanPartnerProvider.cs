/*
 * Provider for onboarding without a partner: its flow is the only one here that opens with the
 * welcome step. It builds the welcome header from the configured app display name and supplies a
 * fixed subheader and an illustration path. Partner returns null, no platform or import method is
 * set, and the import-card click throws instead of completing.
 */
using System.Collections.Immutable;
using System.Collections.Specialized;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Individual.Onboarding.Abstractions;
using static DorvoVan.UI.State.Features.Individual.Onboarding.Store.Steps;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Partner.Services;

public class DorvoVanPartnerProvider : IPartnerProvider
{
    private readonly IAppConfig _appConfig;

    public DorvoVanPartnerProvider(IAppConfig appConfig)
    {
        _appConfig = appConfig;
    }

    public string Partner()
    {
        return null;
    }

    public IImmutableList<IStep> Steps()
    {
        return new List<IStep>
        {
            WelcomeStep,
            CountryStep,
            PlatformPurposeStep,
            AccountsStep,
            ConfirmEmailStep,
            FinishStep
        }.ToImmutableList();
    }

    public string WelcomeHeaderText()
    {
        return $"Welcome To {_appConfig.AppDisplayName}!";
    }

    public string WelcomeSubHeaderText()
    {
        return "We understand that crypto tax reporting can be difficult.<br/>We’re here to change that.";
    }

    public string IllustrationUrl()
    {
        return "/assets/individual/onboarding/welcome.svg";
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

    /// <summary>
    /// Throws InvalidOperationException on every call, so callers must not invoke it for this
    /// provider.
    /// </summary>
    public Task ImportCardOnClickMethod()
    {
        throw new InvalidOperationException("Unsupported import method type for non partner platform'.");
    }

    public string BuildRedirectQueryString(NameValueCollection queryParams)
    {
        // No partner key is added here, and only the first origin value is passed on. Without an
        // origin the result is null rather than an empty string; with origin=x it is ?origin=x.
        string originParam = queryParams.GetValues("origin")?.FirstOrDefault();
        return originParam == null ? null : "?origin=" + originParam;
    }
}

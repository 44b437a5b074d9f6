/*
 * Supplies the default onboarding setup for partners: a five-step flow without the welcome step,
 * empty welcome texts and illustration, a Continue button label, no partner platform or import
 * method, and a no-op import-card click. Only Partner is abstract and the other members are not
 * virtual, so a subclass supplies just the partner key, which also feeds the redirect query.
 */
using System.Collections.Immutable;
using System.Collections.Specialized;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Individual.Onboarding.Abstractions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using static DorvoVan.UI.State.Features.Individual.Onboarding.Store.Steps;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Partner.Services;

public abstract class BasicPartnerProvider : IPartnerProvider
{
    public abstract string Partner();

    /// <summary>
    /// Builds a new list on each call, and the order of this list is the order of the flow.
    /// </summary>
    public IImmutableList<IStep> Steps()
    {
        return new List<IStep>
        {
            CountryStep,
            PlatformPurposeStep,
            AccountsStep,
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

    public string BuildRedirectQueryString(NameValueCollection queryParams)
    {
        return "?partner=" + Partner();
    }
}

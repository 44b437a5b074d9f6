using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Onboarding.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Models;

namespace DorvoVan.UI.State.Features.Individual.Partner.Abstractions;

/// <summary>
/// Provides partner-specific configuration and behavior.
/// </summary>
public interface IPartnerProvider
{
    /// <summary>
    /// Gets the partner name.
    /// </summary>
    string Partner();

    /// <summary>
    /// Gets the ordered list of onboarding steps for the partner.
    /// </summary>
    IImmutableList<IStep> Steps();

    /// <summary>
    /// Gets the header text to display on the welcome step.
    /// </summary>
    string WelcomeHeaderText();

    /// <summary>
    /// Gets the subheader text to display on the welcome step.
    /// </summary>
    string WelcomeSubHeaderText();

    /// <summary>
    /// Gets the URL for the partner's illustration.
    /// </summary>
    string IllustrationUrl();

    /// <summary>
    /// Gets the text to display on the next button.
    /// </summary>
    string NextButtonText();

    /// <summary>
    /// Gets the partner platform ID if dealing with a transaction history partner.
    /// </summary>
    int? PartnerPlatformId();

    /// <summary>
    /// Gets the platform import method for the partner.
    /// </summary>
    PlatformImportMethod? PartnerPlatformImportMethod();

    /// <summary>
    /// Handles the import card click action.
    /// </summary>
    Task ImportCardOnClickMethod();

    /// <summary>
    /// Builds a redirect query string for the onboarding flow.
    /// </summary>
    string BuildRedirectQueryString(System.Collections.Specialized.NameValueCollection queryParams);
}

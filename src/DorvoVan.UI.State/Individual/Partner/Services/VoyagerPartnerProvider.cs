/*
 * Describes the Voyager partner's onboarding. It supplies a step sequence with two
 * Voyager-specific steps, welcome texts built from the configured app display name, a platform id
 * and partner import method, and navigation to the Voyager import page. PartnerStrategy reaches it
 * either by the name "voyager" or by platform id 46.
 */
using System.Collections.Specialized;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Abstractions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Enums;
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;
using static DorvoVan.UI.State.Features.Individual.Onboarding.Store.Steps;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;
using IStep = DorvoVan.UI.State.Features.Individual.Onboarding.Abstractions.IStep;
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;

namespace DorvoVan.UI.State.Features.Individual.Partner.Services;
public class VoyagerPartnerProvider : IPartnerProvider {
  private readonly NavigationManager _navigator;
  private readonly IAppConfig _appConfig;
  /// <summary>
  /// The next-step display type is left null here, while the terms step below shows an icon in both
  /// directions.
  /// </summary>
  private readonly Step _linkVoyagerAccountStep = new() {
    Type = StepType.LinkVoyagerAccount,
    NextStepDisplayType = null,
    PreviousStepDisplayType = NavigationDisplayType.Icon,
    Name = "Voyager",
    ShowHeader = true
  };

  private readonly Step _voyagerTermsAndConditionsStep = new() {
    Type = StepType.VoyagerTermsAndConditions,
    NextStepDisplayType = NavigationDisplayType.Icon,
    PreviousStepDisplayType = NavigationDisplayType.Icon,
    Name = "Voyager",
    ShowHeader = true
  };

  public VoyagerPartnerProvider(IAppConfig appConfig, NavigationManager navigator) {
    _appConfig = appConfig;
    _navigator = navigator;
  }

  public string Partner() {
    return "voyager";
  }

  /// <summary>
  /// Builds a new immutable list on each call. The Voyager terms step precedes account linking, and
  /// both sit between email confirmation and the accounts step.
  /// </summary>
  public IImmutableList<IStep> Steps() {
    return new List<IStep> {
        CountryStep,
        PlatformPurposeStep,
        ConfirmEmailStep,
        _voyagerTermsAndConditionsStep,
        _linkVoyagerAccountStep,
        AccountsStep,
        FinishStep
    }.ToImmutableList();
  }

  public string WelcomeHeaderText() {
    // The text contains a literal <br/> tag, so it only breaks into two lines where the caller
    // renders it as markup.
    return "Voyager of the deep,<br/>Welcome to " + _appConfig.AppDisplayName + "!";
  }
  public string WelcomeSubHeaderText() {
    return $"Voyager and {_appConfig.AppDisplayName} have teamed up to make your crypto tax reporting easier. Get started by creating your {_appConfig.AppDisplayName} account.";
  }

  public string IllustrationUrl() {
    return "/assets/individual/onboarding/voyager_welcome.svg";
  }

  public string NextButtonText() {
    return "Get Started";
  }

  /// <summary>
  /// PartnerStrategy.Resolve(int?) compares against this value, so Resolve(46) returns this
  /// provider.
  /// </summary>
  public int? PartnerPlatformId() {
    return 46;
  }
  public PlatformImportMethod? PartnerPlatformImportMethod() {
    return new PlatformImportMethod {
      ImportMethodType = ImportMethodType.Partner,
      Name = "Voyager Partnership",
      Description = "Link your account to auto-import."
    };
  }

  /// <summary>
  /// NavigateTo is called synchronously, so an already completed task is returned.
  /// </summary>
  public Task ImportCardOnClickMethod() {
    _navigator.NavigateTo("/individual/import/voyager");
    return Task.CompletedTask;
  }
  
  /// <summary>
  /// queryParams is not read, so the result is always "?partner=voyager".
  /// </summary>
  public string BuildRedirectQueryString(NameValueCollection queryParams) {
    return "?partner=" + Partner();
  }
}

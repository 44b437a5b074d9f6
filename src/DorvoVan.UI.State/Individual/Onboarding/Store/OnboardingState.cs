/*
 * Holds the immutable state of the individual onboarding flow: the ordered step list, the current
 * step, the user's choices of country, currency, calculation method, platforms, time zone and
 * platform purpose, and two loading values. Every property is init-only, so each change produces a
 * new copy, such as through a record with-expression. GetProgress derives a percentage from where
 * the current step sits in the list. Unload resets the state by returning a fresh Empty.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Features.Individual.Onboarding.Abstractions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Store;

public record OnboardingState : ILoadable<OnboardingState>
{
    #region Fields
    private readonly IImmutableList<IStep> _steps = ImmutableList<IStep>.Empty;
    private readonly IStep _current = new Step();
    /// <summary>
    /// Defaults to 1, the same value Empty sets, so a state made with new and one taken from Empty
    /// agree.
    /// </summary>
    private readonly int _selectedCountry = 1;
    private readonly int _selectedCurrency;
    private readonly int _selectedCountriesCalculationMethod;
    private readonly IImmutableSet<int> _selectedPlatforms = ImmutableHashSet<int>.Empty;
    /// <summary>
    /// Empty does not set the time zone, so a reset state keeps this "UTC" default.
    /// </summary>
    private readonly string _selectedTimeZone = "UTC";
    private readonly PlatformPurpose? _selectedPlatformPurpose;
    private readonly LoadingValue _resendEmailValidationLoading;
    private readonly string? _accountIdQueryParam;
    private readonly LoadingValue _loadingValue;
    #endregion

    #region Properties
    public IImmutableList<IStep> Steps
    {
        get => _steps;
        init => _steps = value;
    }

    public IStep Current
    {
        get => _current;
        init => _current = value;
    }

    /// <summary>
    /// Follows whatever list Steps currently holds, so it changes whenever steps are added or
    /// removed.
    /// </summary>
    public int TotalSteps => Steps.Count;

    public int SelectedCountry
    {
        get => _selectedCountry;
        init => _selectedCountry = value;
    }

    public int SelectedCurrency
    {
        get => _selectedCurrency;
        init => _selectedCurrency = value;
    }

    public int SelectedCountriesCalculationMethod
    {
        get => _selectedCountriesCalculationMethod;
        init => _selectedCountriesCalculationMethod = value;
    }

    public IImmutableSet<int> SelectedPlatforms
    {
        get => _selectedPlatforms;
        init => _selectedPlatforms = value;
    }

    public string SelectedTimeZone
    {
        get => _selectedTimeZone;
        init => _selectedTimeZone = value;
    }

    public PlatformPurpose? SelectedPlatformPurpose
    {
        get => _selectedPlatformPurpose;
        init => _selectedPlatformPurpose = value;
    }

    public LoadingValue ResendEmailValidationLoading
    {
        get => _resendEmailValidationLoading;
        init => _resendEmailValidationLoading = value;
    }

    public string? AccountIdQueryParam
    {
        get => _accountIdQueryParam;
        init => _accountIdQueryParam = value;
    }
    #endregion

    #region Methods
    public int GetProgress()
    {
        // Finds the current step's position with IndexOf, adds one and scales to a percentage,
        // truncating toward zero. For example, with three steps and Current at index 0, (0 + 1) /
        // 3 * 100 = 33.3, which becomes 33. If Current is not in Steps, IndexOf gives -1 and
        // progress is 0.
        return (int)(((float)(Steps.IndexOf(Current) + 1) / TotalSteps) * 100);
    }
    #endregion

    #region Loadable implementation
    public LoadingValue LoadingValue
    {
        get => _loadingValue;
        init => _loadingValue = value;
    }

    /// <summary>
    /// Discards every selection and both loading values.
    /// </summary>
    public OnboardingState Unload()
    {
        return Empty;
    }
    #endregion

    #region Statics
    /// <summary>
    /// A computed property, so each read builds a new instance. Store.Steps names the static step
    /// class rather than this record's Steps property. The flow starts with the welcome step as
    /// both Current and the only entry in Steps.
    /// </summary>
    public static OnboardingState Empty => new OnboardingState
    {
        Current = Store.Steps.WelcomeStep,
        Steps = new List<IStep>
        {
            Store.Steps.WelcomeStep
        }.ToImmutableList(),
        SelectedPlatforms = ImmutableHashSet<int>.Empty,
        SelectedCountry = 1,
        SelectedCurrency = 0,
        LoadingValue = LoadingValue.Unloaded,
        ResendEmailValidationLoading = LoadingValue.Unloaded,
    };
    #endregion

    #region Voyager
    /// <summary>
    /// Offers two fixed platform-purpose choices, each with a label, an image path and the
    /// PlatformPurpose value it selects. It is a readonly field with no init accessor, so copies of
    /// the state carry the same options.
    /// </summary>
    public readonly IEnumerable<PlatformPurposeOption> PlatformPurposeOptions = new PlatformPurposeOption[]
    {
        new("Portfolio Tracker",
            "/assets/individual/onboarding/portfolio.png",
            PlatformPurpose.PortfolioTracker),
        new("Tax Calculator",
            "/assets/individual/onboarding/tax_reporting.png",
            PlatformPurpose.TaxCalculator)
    };
    #endregion
}

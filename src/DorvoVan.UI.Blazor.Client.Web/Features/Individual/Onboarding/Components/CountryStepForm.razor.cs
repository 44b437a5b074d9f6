/*
 * Backs the country step of onboarding. A form model's property setters dispatch Fluxor actions
 * whenever country, currency or time zone changes, and the select option lists are built from the
 * loaded options state. Choosing a country also dispatches that country's default calculation
 * method. If the country has a default currency that differs from the current one, the currency is
 * switched and the edit context is rebuilt. On initialization the form starts from the onboarding
 * state's selected country and the browser's time zone. Moving on to the next step requires the
 * edit context to validate.
 */
using Blazored.FluentValidation;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Badge;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Features.Individual.CountryStrategy.Abstractions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.SelectCountry;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.SelectCurrency;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.SelectTimeZone;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ToNextStep;
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Options.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using FluentValidation;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Components;

public partial class CountryStepForm : StatefulComponent
{
    [Inject]
    public required ICountryStrategy CountryStrategy { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required IStateLoader<OptionsState> OptionsState { get; set; }

    [Inject]
    public required IState<OnboardingState> OnboardingState { get; set; }

    [Inject]
    public required IJSRuntimeService JSRuntimeService { get; set; }

    public class CountryForm
    {
        /// <summary>
        /// Back-reference used by every setter to reach the dispatcher, the lookups and _context.
        /// It must be assigned before any value property, as the initializer in OnInitializedAsync
        /// does.
        /// </summary>
        internal CountryStepForm CountryInstance { get; init; } = null!;

        /// <summary>
        /// Starts at 0, so an initial SelectedCountry of 0 hits the equality guard and dispatches
        /// nothing.
        /// </summary>
        private int _countryValue = 0;
        private int _currencyValue = 0;

        private string _timeZoneValue = string.Empty;

        private void SetCountryValue(int value)
        {
            if (value == _countryValue)
            {
                return;
            }

            _countryValue = value;

            // The calculation method comes from GetCountryDefaultCalculationMethod, which yields 0
            // when the country is not in the options list or has no default.
            CountryInstance.Dispatcher.Dispatch(
                new OnboardingSelectCountryAction
                {
                    CountryValue = _countryValue,
                    CalculationMethodValue = CountryInstance.GetCountryDefaultCalculationMethod(
                        _countryValue
                    )
                }
            );

            var countryDefaultCurrency = CountryInstance.GetCountryDefaultCurrency(
                _countryValue
            );

            // Example: the current currency is 0 and the chosen country's default currency is 5.
            // The default is assigned through CurrencyValue, so the currency action is dispatched
            // too. A fresh EditContext then replaces the component's one, dropping any validation
            // state held by the old context.
            if (countryDefaultCurrency.HasValue && countryDefaultCurrency != _currencyValue)
            {
                CurrencyValue = countryDefaultCurrency.Value;

                CountryInstance._context = new EditContext(this);
            }
        }

        /// <summary>
        /// Equal values return early, so reassigning the same currency dispatches no action.
        /// </summary>
        private void SetCurrencyValue(int value)
        {
            if (value == _currencyValue)
            {
                return;
            }

            _currencyValue = value;

            CountryInstance.Dispatcher.Dispatch(
                new OnboardingSelectCurrencyAction { CurrencyValue = _currencyValue }
            );
        }

        /// <summary>
        /// Strings are compared by value, so setting an identical zone name dispatches nothing.
        /// </summary>
        private void SetTimeZoneValue(string value)
        {
            if (value == _timeZoneValue)
            {
                return;
            }

            _timeZoneValue = value;

            CountryInstance.Dispatcher.Dispatch(
                new OnboardingSelectTimeZoneAction { TimeZone = _timeZoneValue }
            );
        }

        public int CountryValue
        {
            get { return _countryValue; }
            set { SetCountryValue(value); }
        }

        public int CurrencyValue
        {
            get { return _currencyValue; }
            set { SetCurrencyValue(value); }
        }

        public string TimeZoneValue
        {
            get { return _timeZoneValue; }
            set { SetTimeZoneValue(value); }
        }
    }

    /// <summary>
    /// Recomputed on every access. Keys are list positions 0..n-1, not country values. The label
    /// falls back to Name when Description is null or empty.
    /// </summary>
    private Dictionary<int, SelectOptionValue<int, SelectOptionData>> _countryOptions =>
        OptionsState
            .Value
            .Countries
            .Select(
                (o, i) =>
                {
                    return new KeyValuePair<int, SelectOptionValue<int, SelectOptionData>>(i,
                            new()
                            {
                                DisplayValue = string.IsNullOrEmpty(o.Description) ? o.Name : o.Description,
                                ImageUrl = o.IconUrl,
                                Value = o.Value
                            }
                            );
                }
            )
            .ToDictionary(x => x.Key, y => y.Value);

    /// <summary>
    /// Labels read like "Description (Name)", keyed by list position.
    /// </summary>
    private Dictionary<int, SelectOptionValue<int, SelectOptionData>> _currencyOptions =>
        OptionsState
            .Value
            .FiatCurrencies
            .Select(
                (o, i) =>
                {
                    return new KeyValuePair<int, SelectOptionValue<int, SelectOptionData>>(
                        i,
                        new()
                        {
                            DisplayValue = $"{o.Description} ({o.Name})",
                            Value = o.Value
                        }
                    );
                }
            )
            .ToDictionary(x => x.Key, y => y.Value);

    /// <summary>
    /// Time zones are labelled by Name alone. The option value is the zone string that
    /// TimeZoneValue holds.
    /// </summary>
    private Dictionary<int, SelectOptionValue<string, SelectOptionData>> _timeZonesOptions =>
        OptionsState
            .Value
            .TimeZones
            .Select(
                (o, i) =>
                {
                    return new KeyValuePair<int, SelectOptionValue<string, SelectOptionData>>(
                        i,
                        new()
                        {
                            DisplayValue = o.Name,
                            Value = o.Value
                        }
                    );
                }
            )
            .ToDictionary(x => x.Key, y => y.Value);

    /// <summary>
    /// Null when no country has this value, or when its default setting or currency is missing.
    /// SetCountryValue then leaves the currency unchanged.
    /// </summary>
    private int? GetCountryDefaultCurrency(int countryValue)
    {
        return OptionsState
            .Value
            .Countries
            .FirstOrDefault(o => o.Value == countryValue)
            ?.DefaultSetting
            ?.FiatCurrency
            ?.Value;
    }

    /// <summary>
    /// GetValueOrDefault turns every missing link in the chain into 0.
    /// </summary>
    private int GetCountryDefaultCalculationMethod(int countryValue)
    {
        return (
                OptionsState
                    .Value
                    .Countries
                    .FirstOrDefault(o => o.Value == countryValue)
                    ?.DefaultSetting
                    ?.CalculationMethod
                    ?.Value
            )
            .GetValueOrDefault();
    }

    /// <summary>
    ///   Instance of the <see
    ///     cref="ICountryProvider"
    ///   /> that resolves a given country selection
    /// </summary>
    private ICountryProvider CountryProvider =>
        CountryStrategy.Resolve(
            OptionsState.Value.Countries.First(x => x.Value == _formModel.CountryValue)
        );

    private CountryForm _formModel = null!;

    private EditContext _context = null!;

    /// <summary>
    /// Set only when the browser's time zone could not be matched and UTC was substituted.
    /// </summary>
    private bool _timeZoneIsInvalid = false;

    public class CountryFormValidator : AbstractValidator<CountryForm>
    {
        public CountryFormValidator()
        {
            RuleFor(o => o.CountryValue).NotNull();
            RuleFor(o => o.CurrencyValue).NotNull();
            // The time zone must be non-empty, reported with the given message.
            RuleFor(o => o.TimeZoneValue)
                .NotEmpty()
                .WithMessage("Please select your TimeZone");
        }
    }

    private void ToNextStep()
    {
        // The request is dispatched only when Validate reports no validation messages.
        if (_context.Validate())
        {
            Dispatcher.Dispatch(new OnboardingToNextStepAction.Request());
        }
    }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        // Object initializers run in order, so CountryInstance is set before the CountryValue
        // setter dispatches through it.
        _formModel = new CountryForm()
        {
            CountryInstance = this,
            CountryValue = OnboardingState.Value.SelectedCountry
        };

        // Built after the model so the context wraps the fully initialized form. SetCountryValue
        // may later replace it.
        _context = new EditContext(_formModel);

        var (timezone, foundTimezone) = await JSRuntimeService.GetUserTimeZone();

        // The detected zone is accepted only when the lookup succeeded, the string is non-empty
        // and it exactly matches an option value.
        if (foundTimezone &&
            !string.IsNullOrEmpty(timezone) &&
            OptionsState.Value.TimeZones.Any(x => x.Value == timezone))
        {
            _formModel.TimeZoneValue = timezone;
        }
        else
        {
            // UTC goes through the setter and so is dispatched as the selected time zone. The
            // invalid flag is raised even when UTC itself is a listed option.
            _formModel.TimeZoneValue = "UTC";
            _timeZoneIsInvalid = true;
        }
    }
}

/*
 * Runs the tax settings page, which has two kinds of editing. The first is a buffered form for
 * country, fiat currency, time zone and frozen report year. It is copied once from settings and
 * individual state after both have loaded, compared against that state to enable saving, and sent
 * as one save request. The second is the per-tax-year report overrides, which are not buffered:
 * each toggle or calculation-method change dispatches an update request at once and dispatches a
 * revert if the update fails. The select option dictionaries are rebuilt from options and settings
 * state on every access, and the frozen year uses 0 to mean no year is frozen.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Modals.ConfirmationModal;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.SaveSettings;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.SelectActiveReportOverridesYear;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.UpdateReportOverrides;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Options.Store;
using DorvoVan.UI.State.Helpers;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System.Collections.Immutable;
using TimeZone = DorvoVan.UI.State.Features.Individual.Settings.Core.Models.TimeZone;

#nullable disable
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Pages;

[Route("/individual/settings/tax")]
[Layout(typeof(Layouts.SettingsLayout))]
public partial class Tax : StatefulComponent
{
    [Inject] public required IStateLoader<OptionsState> OptionsState { get; set; }
    [Inject] public required IStateLoader<SettingsState> SettingsState { get; set; }
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
    [Inject] public required ISnackbarService SnackbarService { get; set; }
    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Inject] public required IModalService ModalService { get; set; }
    [Inject] public required IRouting Routing { get; set; }

    /// <summary>
    /// Holds the user's unsaved edits apart from the stores. Nothing here writes them to state
    /// until SaveForm dispatches them.
    /// </summary>
    private readonly TaxSettingsForm _formModel = new();

    private const string SettingsRowIconClass = "ml-1.5 text-gray-800";
    private const string SelectClass = "w-full sm:w-64 lg:w-96";

    //
    // Reset and Save button disabling logic
    //

    private bool _formInitialized;
    /// <summary>
    /// Compares each form field with the value it was initialized from. A null frozen year in state
    /// is mapped to the placeholder so both sides use the same encoding: state null and form 0
    /// count as unchanged.
    /// </summary>
    private bool FormIsUnchanged => _formModel.CountryValue == SettingsState.Value.Country.Value && 
                                    _formModel.FrozenReportYear == (SettingsState.Value.FrozenReportYear ?? NullPlaceholder) && 
                                    _formModel.FiatCurrencyValue == IndividualState.Value.FiatCurrency.Value && 
                                    _formModel.TimeZoneValue == IndividualState.Value.TimeZone.Value;
    
    // user should not be able to reset or save form until it has been initialized from state
    private bool SaveButtonDisabled => !_formInitialized || FormIsUnchanged || SettingsState.Value.TaxReportSettingsLoadingValue == LoadingValue.Loading;
    
    // user should not be able to change form elements until initialized from state due to the state changing values upon loading
    private bool FormElementsReady => OptionsState.Value.LoadingValue == LoadingValue.Loading || !_formInitialized;
    
    // show spinners until loaded
    private bool TaxReportSettingsIsLoading => SettingsState.Value.TaxReportSettingsLoadingValue == LoadingValue.Loading;
    
    /// <summary>
    /// Represents "no frozen year" in the int form field and in the year options. SaveForm turns it
    /// back into null.
    /// </summary>
    private const int NullPlaceholder = 0;

    /// <summary>
    /// Keys are list positions 0..n-1, not country values. A country with an empty description is
    /// shown by its name instead.
    /// </summary>
    private Dictionary<int, SelectOptionValue<int, SelectOptionData>> CountryOptions =>
        OptionsState.Value.Countries.Select((o, i) => new
        {
            key = i,
            value = new SelectOptionValue<int, SelectOptionData>
            {
                DisplayValue = String.IsNullOrEmpty(o.Description) ? o.Name : o.Description,
                Value = o.Value
            }
        }).ToDictionary(y => y.key, y => y.value);

    /// <summary>
    /// Shows each currency as "Description (Name)". Like the other option dictionaries, it is keyed
    /// by position.
    /// </summary>
    private Dictionary<int, SelectOptionValue<int, SelectOptionData>> CurrencyOptions =>
        OptionsState.Value.FiatCurrencies.Select((o, i) => new
        {
            key = i,
            value = new SelectOptionValue<int, SelectOptionData>
            {
                DisplayValue = $"{o.Description} ({o.Name})",
                Value = o.Value
            }
        }).ToDictionary(y => y.key, y => y.value);

    /// <summary>
    /// Time zone values are strings, so this uses the string option type while keys stay
    /// positional.
    /// </summary>
    private Dictionary<int, SelectOptionValue<string, SelectOptionData>> TimeZonesOptions =>
        OptionsState.Value.TimeZones.Select((o, i) => new
        {
            key = i,
            value = new SelectOptionValue<string, SelectOptionData>
            {
                DisplayValue = o.Name,
                Value = o.Value
            }
        }).ToDictionary(y => y.key, y => y.value);

    /// <summary>
    /// The placeholder is prepended so the first entry is always "No reports frozen". For example,
    /// years [2022, 2023] give keys 0, 1, 2 with values 0, 2022, 2023. Headers use the saved
    /// country from state, not the form's country.
    /// </summary>
    private Dictionary<int, SelectOptionValue<int, SelectOptionData>> FrozenReportYearOptions =>
        SettingsState.Value.AvailableReportOverrideYears.Prepend(NullPlaceholder).Select((o, i) => new
        {
            key = i,
            value = new SelectOptionValue<int, SelectOptionData>
            {
                DisplayValue = o == NullPlaceholder
                    ? "No reports frozen"
                    : ReportDisplayHelpers.GetTaxHeader(SettingsState.Value.Country.Value, o),
                Value = o
            }
        }).ToDictionary(y => y.key, y => y.value);

    /// <summary>
    /// Besides setting the country, this overwrites the chosen currency with the new country's
    /// default currency when one exists. If the country has no default, the previous currency is
    /// kept.
    /// </summary>
    private Task OnCountryChanged(int value)
    {
        // if there was no selection change, exit without making any updates
        if (_formModel.CountryValue == value) return Task.CompletedTask;

        // set value
        _formModel.CountryValue = value;

        // optimistically update currency value to default (if exists)
        var country = OptionsState.Value.Countries.FirstOrDefault(o => o.Value == _formModel.CountryValue);
        // The null-conditional chain yields null when no country matches, or when it has no
        // default setting or no default currency. In those cases the currency is left as it was.
        var defaultFiatCurrencyValue = country?.DefaultSetting?.FiatCurrency?.Value;
        if (defaultFiatCurrencyValue.HasValue)
        {
            _formModel.FiatCurrencyValue = country.DefaultSetting.FiatCurrency.Value;
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Handles three cases. Placeholder to placeholder returns at once. Re-selecting the current
    /// positive year opens a confirmation and clears the year only if confirmed. Any other pick is
    /// stored directly. For example, with 2022 frozen, picking 2022 asks to unfreeze, while picking
    /// 2023 sets 2023.
    /// </summary>
    private async Task OnFrozenReportYearChanged(int value)
    {
        // if there was no selection change, exit without making any updates
        if (_formModel.FrozenReportYear == NullPlaceholder && value == NullPlaceholder) return;

        // if the selected value is not a change and not the placeholder... 
        //   show the conformation modal as a result of the onchange
        if (_formModel.FrozenReportYear == value && value > NullPlaceholder)
        {
            var Title = "Unfreeze/Unlock reports";
            var Message = $"Transactions and reports prior to, and including " +
                $"{ReportDisplayHelpers.GetTaxHeader(SettingsState.Value.Country.Value, _formModel.FrozenReportYear)}?";
            var IsDangerousAction = true;
            var ActionButtonText = "Unfreeze";
            var confirmationParameters = new ConfirmationParameters(
                Title,
                Message,
                ActionButtonText,
                DisplayType.Danger,
                IsDangerousAction);

            // Awaits the modal's bool result. Only true clears the year, so dismissing or
            // declining leaves the frozen year as it was.
            var confirmed = await ModalService.Show<ConfirmationModal, ConfirmationParameters, bool>(
                confirmationParameters,
                DefaultOptions.Standard
            );

            // when the unfreeze is confirmed, clear the frozen year
            if (confirmed == true) _formModel.FrozenReportYear = NullPlaceholder;
        }
        else
        {
            // if it's a change of selection or placeholder select
            //   optimistic render
            _formModel.FrozenReportYear = value;
        }
    }

    /// <summary>
    /// Converts the placeholder back to null for the request, so choosing "No reports frozen" saves
    /// no frozen year.
    /// </summary>
    private async Task SaveForm()
    {
        var request = new SaveSettingsActionRequest
        {
            CountryValue = _formModel.CountryValue,
            FiatCurrencyValue = _formModel.FiatCurrencyValue,
            TimeZoneValue = _formModel.TimeZoneValue,
            FrozenReportYear = _formModel.FrozenReportYear == NullPlaceholder ? default(int?) : _formModel.FrozenReportYear,
        };

        // The request carries its own Result task. Dispatching first and then awaiting that task
        // lets the page react to the outcome of the save.
        Dispatcher.Dispatch(request);
        var actionResult = await request.Result.Task;
        // Only success is surfaced here. A failed save shows no message from this method, and the
        // form keeps its edits.
        if (actionResult.IsSuccess)
        {
            HandleSaveSuccess();
        }
    }

    /// <summary>
    /// Reads country and frozen year from settings state, and currency and time zone from
    /// individual state. These are the same sources FormIsUnchanged compares against, so saving
    /// stays disabled right after initialization.
    /// </summary>
    private void InitializeForm()
    {
        _formModel.CountryValue = SettingsState.Value.Country.Value;
        _formModel.FiatCurrencyValue = IndividualState.Value.FiatCurrency.Value;
        _formModel.TimeZoneValue = IndividualState.Value.TimeZone.Value;
        _formModel.FrozenReportYear = SettingsState.Value.FrozenReportYear ?? NullPlaceholder;
    }

    //
    // Report settings logic
    //

    private string ActiveReportLabel => SettingsState.Value.ActiveReportOverridesYear.HasValue
        ? $"{SettingsState.Value.ActiveReportOverridesYear} Tax Year"
        : "All Tax Years";
    
    /// <summary>
    /// The overrides model for the currently selected year, or for all years. Every override edit
    /// is built from it with a record `with` copy.
    /// </summary>
    private ReportOverridesModel ActiveReportModel => SettingsState.Value.ActiveReportOverridesModel;

    /// <summary>
    /// Any loading value other than Loaded counts as loading, not only Loading.
    /// </summary>
    private bool ReportOverridesIsLoading => SettingsState.Value.ReportOverridesLoadingValue != LoadingValue.Loaded;

    public record ReportOverridesFormModel;
    private readonly ReportOverridesFormModel _reportOverridesFormModel = new();
    private Menu _menuRef;

    /// <summary>
    /// The first entry has a null year, meaning all tax years. The rest are labelled with the tax
    /// header for the saved country.
    /// </summary>
    private List<(string label, int? value)> GetYearOptions =>
        new List<(string label, int? value)> { ("All Tax Years", null) }.Concat(
            SettingsState.Value.AvailableReportOverrideYears.Select(year => (ReportDisplayHelpers.GetTaxHeader(SettingsState.Value.Country.Value, year), (int?)year))
        ).ToList();

    /// <summary>
    /// Keys are positions in the sorted allowed set. The option value is the whole
    /// CalculationMethod object, not its number.
    /// </summary>
    private Dictionary<int, SelectOptionValue<CalculationMethod, SelectOptionData>> CalculationMethodOptions =>
        GetAllowedValues().Select((o, i) => new
        {
            key = i,
            value = new SelectOptionValue<CalculationMethod, SelectOptionData>
            {
                DisplayValue = o.DisplayValue,
                Value = o
            }
        }).ToDictionary(y => y.key, y => y.value);

    /// <summary>
    /// The allowed set comes from the default setting of the country currently in the form. This
    /// may be unsaved, so switching country changes the choices before saving. With no country
    /// default, the set holds just the method valued 0 from options, or a locally built FIFO entry
    /// if options have none.
    /// </summary>
    private ImmutableSortedSet<CalculationMethod> GetAllowedValues()
    {
        // use country default settings, otherwise fallback to FIFO
        var allowedValues =
            OptionsState.Value.Countries.FirstOrDefault(x => x.Value == _formModel.CountryValue)?.DefaultSetting
                ?.AllowedValues ?? new List<CalculationMethod>
            {
                OptionsState.Value.CalculationMethods.FirstOrDefault(x => x.Value == 0) ?? new CalculationMethod
                {
                    Name = "FIFO",
                    Value = 0,
                    Description = "First-In First-Out"
                }
            }.ToImmutableSortedSet();

        // Reads the active model's method. If it falls outside the allowed set but exists in
        // options, it is added below so the select still shows it instead of a blank value.
        var currentValue = ActiveReportModel.CalculationMethod.Value;

        // don't let reports overrides become blank
        if (allowedValues.All(x => x.Value != currentValue) &&
            OptionsState.Value.CalculationMethods.FirstOrDefault(x => x.Value == currentValue) is not null)
            allowedValues = allowedValues.Add(OptionsState.Value.CalculationMethods.First(x => x.Value == currentValue));

        return allowedValues;
    }
    
    /// <summary>
    /// The update stores !value and the revert stores value, so value is taken as the setting's
    /// state before the toggle. For example, gifts taxable true gives an update with false and a
    /// revert with true.
    /// </summary>
    private async Task HandleReportOverrideChange(bool value, string name)
    {
        // Both models are built from ActiveReportModel before anything is dispatched, so the
        // revert reflects the model as it was before this change.
        var updatedOverrides = UpdateReportOverrides(!value, name);
        var revertOverrides = UpdateReportOverrides(value, name);

        await UpdateReportOverridesWithOptimisticRendering(updatedOverrides, revertOverrides);
    }

    private async Task HandleCalculationMethodReportOverrideChange(CalculationMethod value)
    {
        // Captured before dispatching. The `with` expression below makes a copy, so this reference
        // still holds the old calculation method for a revert.
        var revertOverrides = ActiveReportModel;
        var updatedOverrides = ActiveReportModel with { CalculationMethod = value };

        await UpdateReportOverridesWithOptimisticRendering(updatedOverrides, revertOverrides);
    }

    /// <summary>
    /// Sends the new overrides for the individual and the active year, where null means all years.
    /// On failure it dispatches a plain update with the earlier model so the displayed overrides go
    /// back.
    /// </summary>
    private async Task UpdateReportOverridesWithOptimisticRendering(ReportOverridesModel updatedOverrides, ReportOverridesModel revertOverrides) 
    {
        var request = new UpdateReportOverridesActionRequest(
            IndividualState.Value.IndividualId,
            updatedOverrides,
            SettingsState.Value.ActiveReportOverridesYear
        );

        Dispatcher.Dispatch(request);
        // This request's Result yields a bool, unlike the save request's result object.
        var success = await request.Result.Task;
        if (success)
        {
            HandleSaveSuccess();
        }
        else
        {
            Dispatcher.Dispatch(new UpdateReportOverridesAction(revertOverrides, SettingsState.Value.ActiveReportOverridesYear));
        }
    }

    /// <summary>
    /// CalculationMethod is not in this switch; it goes through
    /// HandleCalculationMethodReportOverrideChange. An unrecognized name returns the active model
    /// unchanged, so the following request carries no change.
    /// </summary>
    private ReportOverridesModel UpdateReportOverrides(bool value, string name)
    {
        return name switch
        {
            nameof(ReportOverridesModel.AreGiftsTaxable) => ActiveReportModel with { AreGiftsTaxable = value },
            nameof(ReportOverridesModel.AreAirdropsTaxable) => ActiveReportModel with { AreAirdropsTaxable = value },
            nameof(ReportOverridesModel.IsMiningIncomeTaxable) => ActiveReportModel with { IsMiningIncomeTaxable = value },
            nameof(ReportOverridesModel.AreForksTaxable) => ActiveReportModel with { AreForksTaxable = value },
            nameof(ReportOverridesModel.IsBridgeTaxable) => ActiveReportModel with { IsBridgeTaxable = value },
            _ => ActiveReportModel
        };
    }

    /// <summary>
    /// Warnings appear only in the all-years view. They list each year in ReportOverridesByYear
    /// whose value for the named field differs from the active global model. An unrecognized name
    /// gives null.
    /// </summary>
    private string GetReportOverridesWarning(string name)
    {
        if (SettingsState.Value.ActiveReportOverridesYear != null) return null;

        var overridesWhichDivergeFromGlobal = name switch
        {
            nameof(ReportOverridesModel.CalculationMethod) => SettingsState.Value.ReportOverridesByYear.Where(x =>
                x.Value.CalculationMethod != ActiveReportModel.CalculationMethod),
            nameof(ReportOverridesModel.AreGiftsTaxable) => SettingsState.Value.ReportOverridesByYear.Where(x =>
                x.Value.AreGiftsTaxable != ActiveReportModel.AreGiftsTaxable),
            nameof(ReportOverridesModel.AreAirdropsTaxable) => SettingsState.Value.ReportOverridesByYear.Where(x =>
                x.Value.AreAirdropsTaxable != ActiveReportModel.AreAirdropsTaxable),
            nameof(ReportOverridesModel.IsMiningIncomeTaxable) => SettingsState.Value.ReportOverridesByYear.Where(x =>
                x.Value.IsMiningIncomeTaxable != ActiveReportModel.IsMiningIncomeTaxable),
            nameof(ReportOverridesModel.AreForksTaxable) => SettingsState.Value.ReportOverridesByYear.Where(x =>
                x.Value.AreForksTaxable != ActiveReportModel.AreForksTaxable),
            nameof(ReportOverridesModel.IsBridgeTaxable) => SettingsState.Value.ReportOverridesByYear.Where(x =>
                x.Value.IsBridgeTaxable != ActiveReportModel.IsBridgeTaxable),
            _ => null
        };

        // Years are listed newest first. For example, global gifts taxable true with 2021 and 2023
        // set to false gives "This setting is overwritten for: 2023, 2021."
        var overriddenYears = overridesWhichDivergeFromGlobal?.Select(x => x.Key).OrderDescending().ToList();
        // No diverging years, or an unknown field, yields null rather than an empty warning.
        if (!(overriddenYears?.Count > 0)) return null;
        var overriddenYearsArray = overriddenYears?.Select(n => n.ToString()).ToArray() ?? Array.Empty<string>();
        return "This setting is overwritten for: " + string.Join(", ", overriddenYearsArray) + ".";
    }
    /// <summary>
    /// Only dispatches. The active year, and therefore ActiveReportModel and the labels, change
    /// through state.
    /// </summary>
    private void OnSelectedYearChanged(int? year)
    {
        Dispatcher.Dispatch(new SelectActiveReportOverridesYearAction(year));
    }
    
    //
    // Utilities and other menthodes
    //

    private void HandleSaveSuccess()
    {
        // Shared by the form save and by override updates, so both show the same message.
        SnackbarService.Add("Your settings have been updated", DisplayType.Success);
    }

    //
    // Lifecycle methods
    //
    
    protected override void OnAfterRender(bool firstRender)
    {
        // form and element initialization is done after depencencies are resolved 
        //   through stateloaders, the isLoading properties should be used to show loading states
        if (!_formInitialized && IndividualState.Value.LoadingValue == LoadingValue.Loaded && SettingsState.Value is { ReportConfigurationLoadingValue: LoadingValue.Loaded })
        {
            // Runs once both individual state and report configuration have loaded. The flag stops
            // later renders from overwriting the user's edits with state values.
            InitializeForm();
            _formInitialized = true;
            // Needed because changes made after rendering are not shown until another render.
            // Since the flag is already set, that render skips this block and does not loop.
            StateHasChanged();
        }

        base.OnAfterRender(firstRender);
    }

    /// <summary>
    /// The mutable buffer behind the form. Ints start at 0, FrozenReportYear 0 means no frozen
    /// year, and TimeZoneValue is empty until InitializeForm runs.
    /// </summary>
    public class TaxSettingsForm
    {
        public int CountryValue { get; set; }
        public int FiatCurrencyValue { get; set; }
        public int FrozenReportYear { get; set; }
        public string TimeZoneValue { get; set; } = string.Empty;
    }
}

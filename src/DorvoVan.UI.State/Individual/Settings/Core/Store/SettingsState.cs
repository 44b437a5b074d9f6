/*
 * Fluxor feature and immutable state record for individual settings. The record holds country,
 * report-year and reallocation choices, asset maps, default and per-year report overrides, and a
 * separate loading value for each kind of load. Both the feature's initial state and Unload return
 * a fresh Empty state with every loading value Unloaded.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Store;

public class SettingsFeature : Fluxor.Feature<SettingsState>
{
  public override string GetName() => "Individual - Settings";
  protected override SettingsState GetInitialState() => SettingsState.Empty;
}

public record SettingsState : ILoadable<SettingsState>
{
  public Country Country { get; init; } = new Country();
  public int? FrozenReportYear { get; init; }
  public int? SelectedReallocationMethod { get; init; }
  public bool IsQualifiedForSafeHarbor { get; init; }
  
  // Assets
  public IImmutableDictionary<int, AssetMap> AssetMapDictionary { get; init; } = ImmutableDictionary<int, AssetMap>.Empty;
  
  // Report Overrides
  public ReportOverridesModel DefaultReportOverrides { get; init; } = new ReportOverridesModel();
  public ImmutableDictionary<int, ReportOverridesModel> ReportOverridesByYear { get; init; } = ImmutableDictionary<int, ReportOverridesModel>.Empty;
  /// <summary>
  /// A public field rather than an init property; it starts empty and Empty does not set it.
  /// </summary>
  public ImmutableList<int> AvailableReportOverrideYears = [];
  public int? ActiveReportOverridesYear { get; init; }

  /// <summary>
  /// Falls back to DefaultReportOverrides when no year is active or the active year has no entry;
  /// e.g. active year 5 with overrides only for year 4 yields the defaults.
  /// </summary>
  public ReportOverridesModel ActiveReportOverridesModel =>
    ActiveReportOverridesYear is not { }
    || !ReportOverridesByYear.ContainsKey(ActiveReportOverridesYear.Value)
      ? DefaultReportOverrides
      : ReportOverridesByYear[ActiveReportOverridesYear.Value];

  public LoadingValue LoadingValue { get; init; }
  public LoadingValue ReportOverridesLoadingValue { get; init; }
  public LoadingValue ReportConfigurationLoadingValue { get; init; }
  public LoadingValue TaxReportSettingsLoadingValue { get; init; }
  public LoadingValue ExportTransactionsLoadingValue { get; init; }

  /// <summary>
  /// The getter builds a new instance on each access. Members not listed, such as Country,
  /// AssetMapDictionary and AvailableReportOverrideYears, keep their initializer defaults, and
  /// IsQualifiedForSafeHarbor is false.
  /// </summary>
  public static SettingsState Empty {
    get => new() {
      LoadingValue = LoadingValue.Unloaded,
      ReportConfigurationLoadingValue = LoadingValue.Unloaded,
      ReportOverridesLoadingValue = LoadingValue.Unloaded,
      TaxReportSettingsLoadingValue = LoadingValue.Unloaded,
      ExportTransactionsLoadingValue = LoadingValue.Unloaded,
      DefaultReportOverrides = new ReportOverridesModel(),
      ReportOverridesByYear = ImmutableDictionary<int, ReportOverridesModel>.Empty,
      ActiveReportOverridesYear = null,
      FrozenReportYear = null
    };
  }

  /// <summary>
  /// Unloading discards all loaded data, not only the loading flags.
  /// </summary>
  public SettingsState Unload() {
    return Empty;
  }
};

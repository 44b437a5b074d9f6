/*
 * Carries the default report overrides, the overrides keyed by year and a list of available years
 * in one record.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;

using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadReportOverrides;

public record LoadReportOverridesAction(
    ReportOverridesModel DefaultReportOverridesModel,
    ImmutableDictionary<int, ReportOverridesModel> ReportOverridesByYear,
    ImmutableList<int> AvailableReportOverrideYears);

/*
 * Carries a saved overrides model; a null Year means the default overrides.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.UpdateReportOverrides;

public record UpdateReportOverridesAction(ReportOverridesModel ReportOverridesModel, int? Year);

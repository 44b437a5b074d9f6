/*
 * Action carrying the local country and the optional frozen report year that
 * LoadReportConfigurationEffect reads from the report service.
 */
using Fluxor;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;


namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadReportConfiguration;

public record LoadReportConfigurationAction(Country Country, int? FrozenReportYear);

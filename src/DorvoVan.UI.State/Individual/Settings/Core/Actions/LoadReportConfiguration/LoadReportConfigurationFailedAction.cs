/*
 * Data-free action that marks the report configuration load as failed.
 */
using Fluxor;


namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadReportConfiguration;

public record LoadReportConfigurationFailedAction;

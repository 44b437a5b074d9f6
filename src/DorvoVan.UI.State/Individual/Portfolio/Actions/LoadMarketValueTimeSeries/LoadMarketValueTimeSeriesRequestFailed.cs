/*
 * Failure action that lets the reducer end the market-value loading state.
 */
namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadMarketValueTimeSeries;

public record LoadMarketValueTimeSeriesRequestFailed();

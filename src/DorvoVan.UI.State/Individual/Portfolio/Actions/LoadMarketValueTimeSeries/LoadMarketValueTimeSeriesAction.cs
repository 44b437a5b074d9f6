/*
 * Success action carrying the mapped market-value dataset for the reducer.
 */
using DorvoVan.UI.Common.Charts.DataSets;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadMarketValueTimeSeries;

public record LoadMarketValueTimeSeriesAction(DataSetItem DataSetItem);

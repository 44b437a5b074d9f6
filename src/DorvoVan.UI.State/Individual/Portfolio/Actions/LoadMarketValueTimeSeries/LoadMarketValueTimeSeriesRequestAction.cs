/*
 * Describes a request for a market value time series over a time period, defaulting to one year.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Enums;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadMarketValueTimeSeries;

public record LoadMarketValueTimeSeriesRequestAction(TimePeriod TimePeriod = TimePeriod.Year);

/*
 * Action records for the cost-basis chart series: a request with a period defaulting to Year, a
 * loaded dataset, and a failure.
 */
using DorvoVan.UI.Common.Charts.DataSets;
using DorvoVan.UI.State.Features.Individual.Portfolio.Enums;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadCostBasisTimeSeries;

public record LoadCostBasisTimeSeriesRequestAction(TimePeriod TimePeriod = TimePeriod.Year);

public record LoadCostBasisTimeSeriesAction(DataSetItem DataSetItem);

public record LoadCostBasisTimeSeriesRequestFailed();

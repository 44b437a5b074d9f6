/*
 * Loadable state for one report chart, pairing its loading status and data with the selected time
 * window, which starts as a year.
 */
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.Common.Charts.DataSets;
using DorvoVan.UI.State.Features.Individual.Report.Enums;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Models;

public record ChartValues : Infrastructure.Loading.Abstractions.ILoadable
{
    public LoadingValue LoadingValue { get; init; }

    /// <summary>
    /// The only settable member, so Data can be replaced without making a new record.
    /// </summary>
    public Data Data { get; set; }

    public TimeSeriesWindow SelectedTimeSeriesWindow { get; init; } = TimeSeriesWindow.Year;
}

/*
 * Makes ReportState respond to its UnloadStateAction by returning the state's Unload result.
 */
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class ReportStateUnloadReducer : UnloadStateReducer<ReportState>
{
}

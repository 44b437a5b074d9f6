/*
 * Applies the generic unload reducer to AssetBalanceReportState, so its unload action returns
 * state.Unload().
 */
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class AssetBalanceReportStateUnloadReducer : UnloadStateReducer<AssetBalanceReportState>
{
}

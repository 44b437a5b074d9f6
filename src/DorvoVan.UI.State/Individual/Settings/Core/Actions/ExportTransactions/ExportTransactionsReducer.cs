/*
 * Nested reducers drive ExportTransactionsLoadingValue: a request sets it to Loading, and either
 * the success or the failure action sets it back to Loaded.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.ExportTransactions;

/// <summary>
/// The outer class only groups the three reducers; it has no members of its own.
/// </summary>
public class ExportTransactionsReducer
{
    public class ExportTransactionsActionRequestReducer : Reducer<SettingsState, ExportTransactionsActionRequest>
    {
        public override SettingsState Reduce(SettingsState state, ExportTransactionsActionRequest action)
        {
            return state with { ExportTransactionsLoadingValue = LoadingValue.Loading };
        }
    }

    public class ExportTransactionsActionReducer : Reducer<SettingsState, ExportTransactionsAction>
    {
        public override SettingsState Reduce(SettingsState state, ExportTransactionsAction action)
        {
            return state with { ExportTransactionsLoadingValue = LoadingValue.Loaded };
        }
    }

    /// <summary>
    /// A failed export also resets the value to Loaded, so the indicator stops after an API error
    /// just as it does after a successful download.
    /// </summary>
    public class ExportTransactionsActionRequestFailedReducer : Reducer<SettingsState, ExportTransactionsActionRequestFailed>
    {
        public override SettingsState Reduce(SettingsState state, ExportTransactionsActionRequestFailed action)
        {
            return state with { ExportTransactionsLoadingValue = LoadingValue.Loaded };
        }
    }
}

/*
 * Applies a new filter and sort choice to the import transaction list: the reducer stores both
 * values in ImportState, and the effect reacts to the same action by requesting the transactions
 * again from the first page.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportTransactions;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Fluxor;
using System.Threading.Tasks;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.SetImportQuery;

public record SetImportQueryAction
{
    public TransactionFilters TransactionFilters { get; init; }
    public SortDirection SortDirection { get; init; }
}

public class SetImportQueryEffect(
    IIndividualProvider individualProvider,
    IState<ImportState> importState
) : Effect<SetImportQueryAction>
{
    /// <summary>
    /// The individual id is resolved first because the load request is built around it.
    /// </summary>
    public override async Task HandleAsync(SetImportQueryAction action, IDispatcher dispatcher)
    {
        var individualId = await individualProvider.GetIndividualId();

        // Paging restarts at page 1 for the new query, and the page size is carried over from the
        // current ImportState.
        dispatcher.Dispatch(new LoadImportTransactionsActionRequest(individualId)
        {
            TransactionFilters = action.TransactionFilters,
            SortDirection = action.SortDirection,
            ClientPaginationDetails = new ClientPaginationDetails
            {
                PageNumbers = [1], PageItemLimit = importState.Value.PageSize
            }
        });
    }
}

public class SetImportQueryReducer : Reducer<ImportState, SetImportQueryAction>
{
    public override ImportState Reduce(ImportState state, SetImportQueryAction action)
    {
        // Only the two query fields change, so every other ImportState value, such as PageSize, is
        // kept by the with-copy.
        return state with
        {
            TransactionFilters = action.TransactionFilters, SortDirection = action.SortDirection
        };
    }
}

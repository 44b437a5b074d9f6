/*
 * Applies a new missing-cost-basis warnings query. When LoadTransactions is set, it reloads the
 * warning transactions with the action's filters and sort, waits for that load, then completes the
 * action's Result. In every case it then clears the transaction selection and closes open
 * transactions.
 */
using DorvoVan.UI.State.Features.Individual.Classify.Actions.ClearAllSelectedTransactions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.CloseAllTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingCostBasisWarningTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.SetMissingCostBasisWarningsQuery;

public class SetMissingCostBasisWarningsQueryEffect : Effect<SetMissingCostBasisWarningsQueryAction>
{
    private readonly IIndividualProvider _individualProvider;
    private readonly IState<TransactionWarningsState> _transactionWarningsState;


    public SetMissingCostBasisWarningsQueryEffect(
        IIndividualProvider individualProvider,
        IState<TransactionWarningsState> transactionWarningsState
    )
    {
        _individualProvider = individualProvider;
        _transactionWarningsState = transactionWarningsState;
    }

    public override async Task HandleAsync(
        SetMissingCostBasisWarningsQueryAction action,
        IDispatcher dispatcher
    )
    {
        if (action.LoadTransactions)
        {
            var individualId = await _individualProvider.GetIndividualId();
            // Pagination restarts at page 1 with the stored page size; portfolio data loads only
            // if the action asks for it.
            var loadAction = new LoadMissingCostBasisWarningTransactionsActionRequest(individualId)
            {
                TransactionFilters = action.TransactionFilters,
                SortDirection = action.SortDirection,
                ClientPaginationDetails = new()
                {
                    PageNumbers = [1],
                    PageItemLimit = _transactionWarningsState.Value.PageSize,
                },
                LoadPortfolioData = action.LoadPortfolioData,
            };

            dispatcher.Dispatch(loadAction);

            // Waiting here means callers awaiting the action's Result see it complete only after
            // the reload finishes.
            await loadAction.Result.Task;

            action.Result.SetResult();
        }

        // Selection and open transactions are cleared whether or not a reload happened.
        dispatcher.Dispatch(new ClearAllSelectedTransactionsAction());
        dispatcher.Dispatch(new CloseAllTransactionsAction());
    }
}

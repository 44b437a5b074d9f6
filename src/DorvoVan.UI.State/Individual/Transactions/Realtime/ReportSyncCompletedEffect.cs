/*
 * Reacts to a finished report sync by reloading the data on the current page. It reduces the
 * navigation URI to a route. On the transactions, classify and review pages it reloads portfolio
 * data for the transaction ids held in review and review warnings state, then refreshes expanded
 * transactions. On the missing-basis troubleshooting page it reloads with zero basis assumed,
 * silently reloads missing-basis impact for the individual, reselects any selected asset and
 * refreshes expanded transactions. Other routes are ignored.
 */
using DorvoVan.Messaging.ReportService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadAssetsMissingBasisImpact;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsPortfolioData;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.RefreshExpandedTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.SelectAssetWithMissingBasis;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Realtime;

public class ReportSyncCompletedEffect(
    NavigationManager navigationManager,
    IState<ReviewState> reviewState,
    IState<ReviewWarningsState> reviewWarningsState,
    IState<TransactionWarningsState> transactionWarningsState,
    IIndividualProvider individualProvider) : Effect<ReportSyncCompleted>
{
    public override async Task HandleAsync(ReportSyncCompleted action, IDispatcher dispatcher)
    {
        // Replaces the base URI with a leading slash and drops any query string; for example, base
        // URI plus "individual/review?tab=1" becomes "/individual/review".
        string route = navigationManager.Uri.Replace(navigationManager.BaseUri, "/").Split('?').FirstOrDefault();

        switch (route)
        {
            case "/individual/transactions":
            case "/individual/classify":
            case "/individual/review":
            {
                // Concatenating and then building a hash set removes ids found in both states, so
                // each is requested once.
                var loadTransactionsPortfolioDataRequestAction = new LoadTransactionsPortfolioDataRequestAction
                {
                    TransactionIds = reviewState.Value.TransactionIds.Concat(reviewWarningsState.Value.TransactionIds).ToImmutableHashSet()
                };
                dispatcher.Dispatch(loadTransactionsPortfolioDataRequestAction);

                dispatcher.Dispatch(new RefreshExpandedTransactionsAction());
                break;
            }

            case "/individual/missing-basis-troubleshooting":
            {
                dispatcher.Dispatch(new LoadTransactionsPortfolioDataRequestAction
                {
                    TransactionIds = transactionWarningsState.Value.TransactionIds.ToImmutableHashSet(),
                    AssumedZeroBasis = true
                });

                // The individual id must be awaited first because the impact request takes it as a
                // constructor argument.
                Guid individualId = await individualProvider.GetIndividualId();
                dispatcher.Dispatch(new LoadAssetsMissingBasisImpactActionRequest(individualId)
                {
                    SilentLoad = true,
                    AssetIds = transactionWarningsState.Value.AssetIdsWithMissingBasis,
                    InitialAssetId = transactionWarningsState.Value.SelectedAssetId
                });

                // Reselection happens only when an asset is selected, so a null id is never
                // dispatched.
                if (transactionWarningsState.Value.SelectedAssetId != null)
                {
                    dispatcher.Dispatch(new SelectAssetWithMissingBasisActionRequest(transactionWarningsState.Value.SelectedAssetId, true));
                }
                dispatcher.Dispatch(new RefreshExpandedTransactionsAction());
                break;
            }

            default:
                break;
        }

    }
}

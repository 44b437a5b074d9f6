/*
 * Fetches portfolio data for a set of transaction ids from the report service and dispatches the
 * merged result into state. The ids are split into pages of PageSize, and one request per page is
 * started before all of them are awaited together. Entries come back keyed by string ids, so they
 * are converted to long keys and adapted to the local model. Ids absent from every response are
 * reported separately, and on an ApiException OnError reports every requested id as failed.
 */
using System.Collections.Immutable;
using DorvoVan.Messaging.TransactionsService;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using TransactionPortfolioData = DorvoVan.UI.State.Features.Individual.Transactions.Models.TransactionPortfolioData;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsPortfolioData;

public class LoadTransactionsPortfolioDataEffect : IApiEffect<LoadTransactionsPortfolioDataRequestAction>
{
    private readonly IIndividualProvider _individualProvider;
    private readonly ReportServiceClient _client;
    private readonly IAdapter<TransactionPortfolioData, API.Clients.ReportService.TransactionPortfolioData> _adapter;
    private IApiRequestErrorHandler _apiRequestErrorHandler;
    public IApiRequestErrorHandler ApiRequestErrorHandler => _apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadTransactionsPortfolioDataRequestAction action, IDispatcher dispatcher)
    {
        // With no ids, an empty result action is dispatched without calling the service, so the
        // reducer still marks loading as finished.
        if (!action.TransactionIds.Any())
        {
            dispatcher.Dispatch(new LoadTransactionsPortfolioDataAction());
            return;
        }

        var individualId = await _individualProvider.GetIndividualId();

        // Casting to decimal avoids integer division, so 25 ids with PageSize 10 gives ceil(2.5) =
        // 3 pages, and a PageSize of zero throws DivideByZeroException.
        var numberOfPages = (int)Math.Ceiling((decimal)action.TransactionIds.Count / action.PageSize);

        var portfolioData = new Dictionary<long, TransactionPortfolioData>();
        var requests = new List<Task<IDictionary<string, API.Clients.ReportService.TransactionPortfolioData>>>();
        for (var i = 0; i < numberOfPages; i++)
        {
            var offset = action.PageSize * i;

            // Take with a range clamps at the end, so with 25 ids the third page (offset 20) asks
            // for 20..30 and yields the last 5 ids.
            var ids = action.TransactionIds.Take(offset..(offset + action.PageSize)).ToList();

            var query = new GetTransactionsPortfolioDataQuery
            {
                TransactionIds = ids,
                AssumedZeroBasis = action.AssumedZeroBasis
            };

            requests.Add(_client.GetTransactionsPortfolioDataAsync(individualId, query));
        }

        // The page requests run concurrently, and results are read only after all of them have
        // finished.
        await Task.WhenAll(requests);

        foreach (var portfolio in requests.Where(t => t.IsCompletedSuccessfully))
        {
            // The service keys results by string id, so each key is parsed to long to match the
            // requested ids.
            portfolioData.AddRange(portfolio.Result.ToImmutableDictionary(o => Convert.ToInt64(o.Key),
                o => _adapter.ToLocal(o.Value)));
        }

        // Any requested id missing from the merged results is listed so the reducer drops its old
        // entry instead of keeping stale data.
        dispatcher.Dispatch(new LoadTransactionsPortfolioDataAction
        {
            TransactionPortfolioData = portfolioData.ToImmutableDictionary(),
            TransactionIdsWithNoPortfolioData =
                action.TransactionIds.Where(id => !portfolioData.ContainsKey(id)).ToImmutableHashSet()
        });
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadTransactionsPortfolioDataRequestAction action,
        IDispatcher dispatcher)
    {
        // Every requested id is reported, not just the ones on the page that failed.
        dispatcher.Dispatch(new LoadTransactionsPortfolioDataRequestFailedAction
        {
            TransactionIds = action.TransactionIds
        });

        return ValueTask.CompletedTask;
    }

    public
        LoadTransactionsPortfolioDataEffect(
        IIndividualProvider individualProvider,
        ReportServiceClient client,
        IAdapter<TransactionPortfolioData, API.Clients.ReportService.TransactionPortfolioData> adapter,
        API.Clients.Abstractions.IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _client = client;
        _adapter = adapter;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }
}

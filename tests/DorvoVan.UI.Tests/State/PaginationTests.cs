/*
 * Loads the review list in pages of two over five imported transactions, newest first, and checks
 * whose answer ends up in ReviewState. A StateChanged handler records every TransactionIds list
 * the state passes through. That lets the test show an overtaken request never appeared, not even
 * briefly. Descriptions maps the ids to their CSV description column through
 * TransactionDetailsState.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Review.Core.Actions.LoadReviewTransactions;
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using DorvoVan.UI.Tests.Support;
using Xunit;
using static DorvoVan.UI.Tests.State.StateHarness;

namespace DorvoVan.UI.Tests.State;

/// <summary>The review list's virtual scroll asks for pages (LoadTransactionsVirtualScrollEffect); only the current request lands.</summary>
public class PaginationTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task The_requested_pages_land_in_the_list_and_an_overtaken_request_is_dropped()
    {
        await using var store = await StartAsync(backend);
        await store.User.ImportCsvAsync(
            "2024-01-01T10:00:00Z,buy,BTC,1,20000,,day1",
            "2024-01-02T10:00:00Z,buy,BTC,1,20000,,day2",
            "2024-01-03T10:00:00Z,buy,BTC,1,20000,,day3",
            "2024-01-04T10:00:00Z,buy,BTC,1,20000,,day4",
            "2024-01-05T10:00:00Z,buy,BTC,1,20000,,day5");
        // Locked because StateChanged is raised from effect threads while the test clears and
        // reads the list.
        var seen = new List<IImmutableList<long>>();
        store.Get<Fluxor.IState<ReviewState>>().StateChanged += (_, _) =>
        {
            lock (seen) seen.Add(store.State<ReviewState>().TransactionIds);
        };

        // What the virtual scroll dispatches when it needs pages (newest first, two a page).
        LoadReviewTransactionsActionRequest Pages(params int[] pages) => new(store.User.IndividualId!.Value, ImmutableDictionary<Guid, UI.State.Features.Individual.Accounts.Core.Models.Account>.Empty)
        {
            ClientPaginationDetails = new ClientPaginationDetails { PageItemLimit = 2, PageNumbers = pages },
            LoadGroupHeaders = false,
        };
        string[] Descriptions() => store.State<ReviewState>().TransactionIds
            .Select(id => store.State<TransactionDetailsState>().TransactionsById[id].Description).ToArray();

        var pagesTwoAndThree = Pages(2, 3);
        store.Dispatcher.Dispatch(pagesTwoAndThree);
        await pagesTwoAndThree.Result.Task;

        // Newest first at two per page gives page 1 = day5, day4, page 2 = day3, day2 and page 3 =
        // day1, so pages 2 and 3 together give three items.
        Assert.Equal(["day3", "day2", "day1"], Descriptions());
        var details = store.State<ReviewState>().ServerPaginationDetails!;
        Assert.Equal([2, 3], details.PageNumbers);
        // TotalItemCount counts all five transactions, not only the three returned.
        Assert.Equal(5, details.TotalItemCount);

        // The user scrolls on before page 1 came back: page 1's answer must not replace page 3's.
        var pageOne = Pages(1);
        var pageThree = Pages(3);
        lock (seen) seen.Clear();
        // Page 1 is dispatched first, so page 3 is the latest request by the time page 1's answer
        // can arrive.
        store.Dispatcher.Dispatch(pageOne);
        store.Dispatcher.Dispatch(pageThree);
        await Task.WhenAll(pageOne.Result.Task, pageThree.Result.Task);

        // Only page 3's single item remains.
        Assert.Equal(["day1"], Descriptions());
        Assert.Equal([3], store.State<ReviewState>().ServerPaginationDetails!.PageNumbers);
        // Page 1 would hold two ids and page 3 one, so any recorded list of two would mean page
        // 1's answer briefly replaced the list.
        lock (seen)
            Assert.DoesNotContain(seen, ids => ids.Count == 2);
    }
}

using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Review.Core.Actions.LoadReviewTransactions;
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.Tests.Support;
using Fluxor;
using Xunit;
using static DorvoVan.UI.Tests.State.StateHarness;

namespace DorvoVan.UI.Tests.State;

/// <summary>StateLoader: pages subscribe to a state; it loads after its dependencies and unloads when nobody watches.</summary>
public class LoadingTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task A_subscriber_loads_the_state_after_its_dependencies_and_the_last_one_leaving_unloads_it()
    {
        await using var store = await StartAsync(backend);
        var (account, _) = await store.User.ImportCsvAsync(
            "2024-01-05T10:00:00Z,buy,BTC,1,20000,,",
            "2024-02-05T10:00:00Z,buy,ETH,2,2000,,",
            "2024-03-01T09:30:00Z,sell,BTC,0.5,30000,,");
        var loads = new List<LoadReviewTransactionsActionRequest>();
        store.Get<IActionSubscriber>().SubscribeToAction<LoadReviewTransactionsActionRequest>(this, loads.Add);
        var loader = store.Get<IStateLoader<ReviewState>>();
        Assert.Equal(LoadingValue.Unloaded, loader.LoadingState);

        var first = loader.Subscribe(() => { });
        await Until(() => loader.LoadingState == LoadingValue.Loaded, "the review list to load");

        // The chain user -> individual and accounts -> review loaded from the signed-in session.
        Assert.Equal(LoadingValue.Loaded, store.State<UserState>().LoadingValue);
        Assert.Equal(store.User.IndividualId, store.State<IndividualState>().IndividualId);
        Assert.Contains(account.Id, store.State<AccountsState>().Accounts.Keys);
        Assert.Equal(3, store.State<ReviewState>().TransactionIds.Count);
        var load = Assert.Single(loads);
        Assert.True(load.InitialLoad);

        // A second subscriber shares the loaded state; only the last one leaving unloads it.
        var second = loader.Subscribe(() => { });
        first.Dispose();
        Assert.Equal(LoadingValue.Loaded, loader.LoadingState);
        Assert.Single(loads);

        second.Dispose();
        await Until(() => store.State<ReviewState>().LoadingValue == LoadingValue.Unloaded, "the review list to unload");
        var unloaded = store.State<ReviewState>();
        Assert.Empty(unloaded.TransactionIds);
        // The filters in use are kept for the next load.
        Assert.True(unloaded.CachedTransactionFilters?.NotIgnored?.Value);
        // Its dependencies lost their only subscriber with it.
        await Until(() => store.State<IndividualState>().LoadingValue == LoadingValue.Unloaded, "the individual to unload");
        Assert.Equal(LoadingValue.Unloaded, store.State<AccountsState>().LoadingValue);
    }
}

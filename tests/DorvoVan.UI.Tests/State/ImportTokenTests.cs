/*
 * Feeds ImportTokenUpdated events and a token reload through the store and checks
 * ImportTokenState. The first test imports a CSV whose token has already succeeded, then replays
 * its states as events. Created puts the token in the active set, its account index and the
 * current import group. Success fills in the transaction count, empties the active set, shows the
 * overview popup and completes the group. An event with a lower version is then ignored. The
 * second test adds an unfinished token beside a finished one and checks that the reload keeps only
 * the unfinished one.
 */
using DorvoVan.Messaging.TransactionsService.Events;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportTokens;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.Tests.Support;
using Xunit;
using static DorvoVan.UI.Tests.State.StateHarness;
using MessagingImportMethod = DorvoVan.Messaging.TransactionsService.Enums.ImportMethod;
using MessagingImportState = DorvoVan.Messaging.TransactionsService.Enums.ImportState;

namespace DorvoVan.UI.Tests.State;

/// <summary>
/// The import token state machine: ImportTokenUpdated events go through ImportTokenUpdatedEffect and
/// the program's ITokenEventStrategy handlers into ImportTokenState; a reload picks up running imports.
/// </summary>
public class ImportTokenTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    /// <summary>
    /// Converts the API token's method to the messaging enum through its int value, since the two
    /// enums are separate types; the version argument lets a test send events out of order.
    /// </summary>
    private static ImportTokenUpdated Event(ImportToken token, MessagingImportState state, int version) =>
        new(token.Id, token.IndividualId, token.PlatformAccountId, (MessagingImportMethod)(int)token.Method, state, version, null);

    [Fact]
    public async Task Token_events_move_the_token_from_created_to_success_with_its_count_and_late_events_are_ignored()
    {
        await using var store = await StartAsync(backend);
        var (_, token) = await store.User.ImportCsvAsync(
            "2024-01-05T10:00:00Z,buy,BTC,1,20000,,",
            "2024-03-01T09:30:00Z,sell,BTC,0.5,30000,,");
        // The CSV import has already finished on the server, so the events below replay states the
        // token has passed through rather than drive the import.
        Assert.Equal(UI.API.Clients.TransactionsService.ImportState.Success, token.State);
        ImportTokenState Tokens() => store.State<ImportTokenState>();

        // The token is unknown to the store at this point, so this first event adds it.
        store.Dispatcher.Dispatch(Event(token, MessagingImportState.Created, 0));
        await Until(() => Tokens().ImportTokens.ContainsKey(token.Id), "the created token");
        Assert.Equal(MessagingImportState.Created, Tokens().ImportTokens[token.Id].State);
        Assert.Contains(token.Id, Tokens().ActiveImportTokens.Keys);
        Assert.Contains(token.Id, Tokens().ImportTokensByAccount[token.PlatformAccountId]);
        // Peek reads the top of the ImportGroups stack, the group the new token must have joined.
        var group = Tokens().ImportGroups.Peek();
        Assert.Equal(group.Id, Tokens().ImportTokens[token.Id].ImportGroupId);

        // Success reads the import history for the count and closes the group of the last active token.
        store.Dispatcher.Dispatch(Event(token, MessagingImportState.Success, token.Version));
        await Until(() => Tokens().ImportTokens[token.Id].State == MessagingImportState.Success, "the successful token");
        // Two matches the two CSV rows imported above.
        Assert.Equal(2, Tokens().ImportTokens[token.Id].TransactionCount);
        Assert.Empty(Tokens().ActiveImportTokens);
        // Polled rather than asserted directly, so the popup may appear after the Success state
        // seen above.
        await Until(() => Tokens().ImportOverviewPopupVisible, "the import overview");
        Assert.True(Tokens().ImportGroups.Peek().Completed);

        // An event older than the token's version arrives late.
        store.Dispatcher.Dispatch(Event(token, MessagingImportState.Cancelled, token.Version - 1));
        // An ignored event leaves nothing to wait on, so a fixed delay gives the effect time to
        // run before checking the state is still Success.
        await Task.Delay(200);
        Assert.Equal(MessagingImportState.Success, Tokens().ImportTokens[token.Id].State);
    }

    [Fact]
    public async Task Loading_tokens_on_a_page_load_picks_up_only_the_running_imports()
    {
        await using var store = await StartAsync(backend);
        var (account, done) = await store.User.ImportCsvAsync("2024-01-05T10:00:00Z,buy,BTC,1,20000,,");
        // Created but never given a file, so it stays in the Created state and counts as running.
        var running = await new TransactionsServiceClient(store.User.Http).CreateImportTokenAsync(store.User.IndividualId!.Value,
            new CreateImportTokenCommand { PlatformAccountId = account.Id, ImportMethod = ImportMethod.File });

        // What the import page dispatches when it opens.
        store.Dispatcher.Dispatch(new LoadImportTokensActionRequest { ImportStatesToHandle = [MessagingImportState.Automatic] });

        await Until(() => store.State<ImportTokenState>().ImportTokens.Count > 0, "the loaded tokens");
        var tokens = store.State<ImportTokenState>();
        var loaded = Assert.Single(tokens.ImportTokens.Values);
        Assert.Equal(running.Id, loaded.Id);
        // The finished token from the CSV import must not be loaded.
        Assert.NotEqual(done.Id, loaded.Id);
        Assert.Equal(MessagingImportState.Created, loaded.State);
        Assert.Equal(tokens.ImportGroups.Peek().Id, loaded.ImportGroupId);
        Assert.Equal([running.Id], tokens.GetActiveImportTokensForAccount(account.Id).Select(t => t.Id));
        // Nothing was handed to the error handler during the reload.
        Assert.Empty(store.Errors.Calls);
    }
}

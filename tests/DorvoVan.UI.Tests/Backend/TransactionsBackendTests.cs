/*
 * Checks the transactions and importer clients against the backend. The areas covered are CSV
 * upload and storage, search filters and paging, the duplicate-file pause, failure on an
 * unreadable row, API-key imports, reclassifying and deleting, and refusals for other users. The
 * tests share the Rows sample, the SearchAsync helper, which fetches one page of up to 50
 * transactions, and the Amount helper, which rebuilds a decimal from its stored parts. Each test
 * signs in a fresh user through the shared fixture, so no ledger carries over between tests.
 */
using System.Text.Json;
using DorvoVan.Messaging.TransactionsService.Features.Import.File.DuplicateFile;
using DorvoVan.TransactionModel;
using DorvoVan.UI.API.Clients.ApiImporterService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Tests.Support;
using Xunit;
using ErrorModel = DorvoVan.UI.API.Clients.TransactionsService.ErrorModel;

namespace DorvoVan.UI.Tests.Backend;

/// <summary>The transactions and importer stand-ins as the 005 clients meet them.</summary>
public class TransactionsBackendTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    /// <summary>
    /// Each row ends with a description. The third row quotes its description because it contains a
    /// comma, and the parser must keep that text as one field.
    /// </summary>
    private static readonly string[] Rows =
    [
        "2024-01-05T10:00:00Z,buy,BTC,1,20000,,First purchase",
        "2024-03-01T09:30:00Z,sell,BTC,0.5,30000,,Took profit",
        "2024-06-01T00:00:00Z,staking,ETH,2,1000,,\"Staking, June\"",
    ];

    /// <summary>
    /// PageStart and PageEnd are both 1 with a page size of 50, so every transaction these tests
    /// create fits in the single page returned.
    /// </summary>
    private static Task<SearchTransactionsResult> SearchAsync(TransactionsServiceClient client, Guid individualId) =>
        client.SearchTransactionsAsync(individualId, new SearchTransactionsQuery { PageSize = 50, PageStart = 1, PageEnd = 1 });

    /// <summary>
    /// Reads the first record, keyed "0", and adds Units to Nanos as billionths. For example, Units
    /// 1 with Nanos 250_000_000 gives 1.25.
    /// </summary>
    private static decimal Amount(Transaction t) =>
        t.Records["0"].Amount.Units + t.Records["0"].Amount.Nanos / 1_000_000_000m;

    [Fact]
    public async Task Uploaded_csv_is_stored_as_transactions_and_an_import_history_entry()
    {
        var user = await backend.SignInAsync();
        var client = new TransactionsServiceClient(user.Http);

        var (account, token) = await user.ImportCsvAsync(Rows);

        Assert.Equal(ImportState.Success, token.State);
        var found = await SearchAsync(client, user.IndividualId!.Value);
        Assert.Equal(3, found.TotalCount);
        var byDescription = found.TransactionsList.ToDictionary(t => t.Transaction.Description, t => t.Transaction);
        // The comma inside the quoted description survives as "Staking, June".
        Assert.Equal(["First purchase", "Staking, June", "Took profit"], byDescription.Keys.Order());
        Assert.Equal(Classifications.FiatBuy.Value, byDescription["First purchase"].Classification.Identifier);
        Assert.Equal(Classifications.StakingIncome.Value, byDescription["Staking, June"].Classification.Identifier);
        // The sell is stored with a negative amount, −0.5, on its record.
        Assert.Equal(-0.5m, Amount(byDescription["Took profit"]));
        Assert.Equal("ETH", byDescription["Staking, June"].Records["0"].AssetId);

        // One upload leaves exactly one history entry, tied to the account and counting all three
        // rows.
        var history = Assert.Single(await client.GetImportDetailsAsync(user.IndividualId!.Value, account.Id, null));
        Assert.Equal(3, history.TransactionCount);
        Assert.Equal(account.Id, history.PlatformAccountId);
    }

    [Fact]
    public async Task Search_filters_sorts_and_pages_as_the_transactions_page_asks()
    {
        var user = await backend.SignInAsync();
        var individualId = user.IndividualId!.Value;
        var client = new TransactionsServiceClient(user.Http);
        // Adds an August BTC buy and a September ETH buy to the three rows.
        await user.ImportCsvAsync([.. Rows, "2024-08-01T00:00:00Z,buy,BTC,0.1,50000,,Second purchase", "2024-09-01T00:00:00Z,buy,ETH,1,2000,,ETH purchase"]);

        var query = new SearchTransactionsQuery
        {
            AssetIds = ["BTC"],
            Classifications = [Classifications.FiatBuy.Value, Classifications.FiatSell.Value],
            StartingAtMs = new DateTimeOffset(2024, 2, 1, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds(),
            SortOrder = SortOrder.Descending,
            PageSize = 1, PageStart = 2, PageEnd = 2,
        };
        // BTC buys and sells from 1 February onwards match only the March sell and the August buy,
        // which gives TotalCount 2. The January buy is too early and the ETH rows are a different
        // asset. Sorted newest first with one item per page, page 2 holds the March "Took profit".
        var page = await client.SearchTransactionsAsync(individualId, query);

        Assert.Equal(2, page.TotalCount);
        Assert.Equal("Took profit", Assert.Single(page.TransactionsList).Transaction.Description);
    }

    [Fact]
    public async Task Same_file_again_waits_for_the_duplicate_answer_and_continues_once_confirmed()
    {
        var user = await backend.SignInAsync();
        var individualId = user.IndividualId!.Value;
        var client = new TransactionsServiceClient(user.Http);
        var (account, _) = await user.ImportCsvAsync(Rows);

        // Sends the same header and rows again as one newline-joined file to the existing account.
        var again = await user.ImportFileAsync(account.Id, string.Join('\n', [Imports.Header, .. Rows]));

        // The import pauses and waits for an answer instead of storing the rows a second time.
        Assert.Equal(ImportState.AwaitingResponse, again.State);
        var feature = Assert.Single(await client.GetImportFeaturesAsync(individualId, again.Id));
        Assert.Equal(ImportFeatureType.DuplicateFile, feature.FeatureType);
        // The feature's context payload is JSON naming the uploaded file.
        Assert.Equal("transactions.csv", JsonSerializer.Deserialize<Context>(feature.ContextPayload)!.FileName);
        // Nothing from the second file is stored yet, so the count is still 3.
        Assert.Equal(3, (await SearchAsync(client, individualId)).TotalCount);
        var active = await client.GetImportTokensAsync(individualId, account.Id, [ImportState.Created, ImportState.Importing, ImportState.AwaitingResponse]);
        // The paused import is the account's only token in an active state.
        Assert.Equal(again.Id, Assert.Single(active).Id);

        // The answer the client's DuplicateFileHandler gives when the user imports it again.
        await client.UpdateImportFeatureAsync(individualId, again.Id, feature.Id,
            new UpdateImportFeatureCommand { Payload = JsonSerializer.Serialize(new Result(true)), ImportTokenVersion = again.Version });

        // Once the duplicate is confirmed, the import finishes and all three rows are stored
        // again, giving six transactions.
        Assert.Equal(ImportState.Success, (await Imports.WaitAsync(client, individualId, again.Id)).State);
        Assert.Equal(6, (await SearchAsync(client, individualId)).TotalCount);
    }

    [Fact]
    public async Task Unreadable_row_fails_the_import_with_its_line_and_stores_nothing()
    {
        var user = await backend.SignInAsync();

        var (_, token) = await user.ImportCsvAsync(Rows[0], "2024-02-01T00:00:00Z,buy,BTC,lots,1,,");

        Assert.Equal(ImportState.Failed, token.State);
        Assert.Contains("Line 3", token.LocalizedMessage);
        // The readable first row is not stored either: a failure on any line stores nothing from
        // the file.
        Assert.Equal(0, (await SearchAsync(new TransactionsServiceClient(user.Http), user.IndividualId!.Value)).TotalCount);
    }

    [Fact]
    public async Task Api_keys_authenticate_the_account_and_an_api_import_runs_to_success()
    {
        var user = await backend.SignInAsync();
        var individualId = user.IndividualId!.Value;
        var client = new TransactionsServiceClient(user.Http);
        var importer = new ApiImporterServiceClient(user.Http);
        // A new account with no credentials is not yet authenticated for API imports.
        var account = await client.CreateAccountAsync(individualId, new CreateAccountCommand { PlatformId = (int)SupportedPlatform.BINANCE });
        Assert.False(await importer.GetAuthStatusAsync(individualId, account.Id));

        await client.CreateCredentialTokensAsync(individualId, account.Id, new CreateCredentialTokensCommand
        {
            ImportMethod = ImportMethod.Api,
            CredentialTokens = [new CredentialToken { Key = "api-key", Value = "k" }, new CredentialToken { Key = "api-secret", Value = "s" }],
        });
        // Storing the key and secret as credential tokens for the Api method is enough for the
        // auth status to turn true.
        Assert.True(await importer.GetAuthStatusAsync(individualId, account.Id));

        var token = await client.CreateImportTokenAsync(individualId, new CreateImportTokenCommand { PlatformAccountId = account.Id, ImportMethod = ImportMethod.Api });
        await importer.ImportAsync(individualId, token.Id, new InitializeImportCommand());

        // The import runs in the background, so the test waits for the token to settle before
        // checking it.
        Assert.Equal(ImportState.Success, (await Imports.WaitAsync(client, individualId, token.Id)).State);
        var listed = Assert.Single(await client.GetAccountsAsync(individualId));
        Assert.Equal((token.Id, ImportState.Success), (listed.LastImportToken.Id, listed.LastImportToken.State));
        // The account listing shows this import as its last token and keeps the names of both
        // credentials.
        Assert.Equal(["api-key", "api-secret"], listed.AccountCredentials.Select(c => c.Key).Order());
    }

    [Fact]
    public async Task Classified_and_deleted_transactions_show_in_the_next_search()
    {
        var user = await backend.SignInAsync();
        var individualId = user.IndividualId!.Value;
        var client = new TransactionsServiceClient(user.Http);
        await user.ImportCsvAsync(Rows);
        // Maps each description to its transaction id so the changes below can target single rows.
        var ids = (await SearchAsync(client, individualId)).TransactionsList.ToDictionary(t => t.Transaction.Description, t => t.Transaction.Id);

        await client.ClassifyTransactionAsync(individualId, new ClassifyTransactionsCommand
        {
            Classifications = [new ClassifyTransactionModel
            {
                TransactionId = ids["Took profit"],
                Classification = new ClassificationReference { Identifier = Classifications.Payment.Value },
            }],
        });
        await client.DeleteTransactionAsync(individualId, ids["Staking, June"]);

        var found = await SearchAsync(client, individualId);
        // Deleting the staking row leaves two transactions.
        Assert.Equal(2, found.TotalCount);
        Assert.DoesNotContain(found.TransactionsList, t => t.Transaction.Id == ids["Staking, June"]);
        Assert.Equal(Classifications.Payment.Value,
            found.TransactionsList.Single(t => t.Transaction.Id == ids["Took profit"]).Transaction.Classification.Identifier);
        // The distinct classifications now hold FiatBuy from the first purchase and Payment from
        // the reclassified sell. Staking no longer appears because its only row was deleted.
        Assert.Equal([Classifications.FiatBuy.Value, Classifications.Payment.Value], (await client.GetDistinctClassificationsAsync(individualId)).Order());
    }

    [Fact]
    public async Task Another_individuals_ledger_and_unknown_transactions_are_refused()
    {
        var owner = await backend.SignInAsync();
        await owner.ImportCsvAsync(Rows);
        var other = new TransactionsServiceClient((await backend.SignInAsync()).Http);

        // A second user searching the owner's individual gets 403 with a typed error body.
        var forbidden = await Assert.ThrowsAsync<ApiException<ErrorModel>>(() => SearchAsync(other, owner.IndividualId!.Value));
        Assert.Equal(403, forbidden.StatusCode);
        Assert.Equal("You have no access to this individual.", forbidden.Result.LocalizedMessage);

        // Deleting an id that does not exist gives 404, raised as an untyped ApiException.
        var missing = await Assert.ThrowsAsync<ApiException>(() =>
            new TransactionsServiceClient(owner.Http).DeleteTransactionAsync(owner.IndividualId!.Value, long.MaxValue));
        Assert.Equal(404, missing.StatusCode);
    }
}

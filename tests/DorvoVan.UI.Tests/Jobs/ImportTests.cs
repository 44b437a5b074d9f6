/*
 * Drives the import page against the in-memory backend. Each test signs in, creates a Binance or
 * Trust Wallet account through TransactionsServiceClient and renders the app. It then dispatches
 * actions, clicks or calls services, and checks the Fluxor ImportState, the rendered markup or the
 * backend's own answer. The two duplicate-transactions tests share
 * AskAboutDuplicateTransactionsAsync, which opens that dialog and hands back the still pending
 * answer, so each test can dismiss it in its own way. Effects and server round trips finish
 * asynchronously, so every check is wrapped in WaitForAssertion or an awaited task bounded by
 * Ui.Patience.
 */
using System.Text;
using Bunit;
using DorvoVan.UI.API.Clients.PlatformsService;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.UploadImportFile;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportHistory;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.SelectAccount;
using ImportState = DorvoVan.UI.State.Features.Individual.Import.Core.Store.ImportState;
using DuplicateTransactions = DorvoVan.Messaging.TransactionsService.Features.Import.File.DuplicateTransactions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.FileImport;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.State.Services;
using DorvoVan.UI.Tests.Support;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Import data.</summary>
public class ImportTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    /// <summary>
    /// Follows one CSV from upload to the finished import: the account's import history must hold
    /// exactly one import with one transaction, and the account pane must show the count.
    /// </summary>
    [Fact]
    public async Task Uploaded_csv_is_imported_and_the_import_page_shows_it_finished()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new UpdateUserStateCommand { RequiresOnboarding = false });
        // Only this test opens the realtime connection, and it is also the only one that waits for
        // an import to finish and the pane to refresh on its own.
        await program.ConnectRealtimeAsync();
        var account = await new TransactionsServiceClient(program.User.Http)
            .CreateAccountAsync(program.User.IndividualId!.Value, new CreateAccountCommand { PlatformId = (int)SupportedPlatform.BINANCE });

        var app = program.RenderApp("/individual/import");
        // Waits for the Binance account to be listed before selecting it, so SelectAccountAction
        // names an account the state already holds.
        app.WaitForAssertion(() => Assert.Contains("Binance", app.Markup), Ui.Patience);
        program.Dispatcher.Dispatch(new SelectAccountAction { Id = account.Id });
        // As a user does, the upload follows once the selected account's history has loaded.
        app.WaitForAssertion(() => Assert.Equal(LoadingValue.Loaded, program.State<ImportState>().ImportHistory[account.Id].LoadingValue), Ui.Patience);
        // The shared header plus a single buy row, which is why the checks below expect one import
        // holding one transaction.
        var csv = string.Join('\n', Imports.Header, "2024-01-05T10:00:00Z,buy,BTC,0.5,42000,0.001,First purchase");
        program.Dispatcher.Dispatch(new UploadImportFileAction
        {
            AccountId = account.Id, FileName = "transactions.csv", ContentType = "text/csv", TimeZone = "UTC",
            Stream = new MemoryStream(Encoding.UTF8.GetBytes(csv)),
        });

        // Assert.Single fails on zero imports or on several, so a duplicated import shows up here
        // as well as a missing one.
        app.WaitForAssertion(() =>
            Assert.Equal(1, Assert.Single(program.State<ImportState>().ImportHistory[account.Id].Value!).TransactionCount),
            Ui.Patience);
        // The account pane lists the imported transaction once the search index is rebuilt, without a reload.
        app.WaitForAssertion(() => Assert.Contains(">1 transactions<", app.Markup), Ui.Patience);
    }

    [Fact]
    public async Task An_account_whose_history_fails_to_load_is_no_longer_shown_loading()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        var account = await new TransactionsServiceClient(program.User.Http)
            .CreateAccountAsync(program.User.IndividualId!.Value, new CreateAccountCommand { PlatformId = (int)SupportedPlatform.BINANCE });
        var app = program.RenderApp("/individual/import");
        app.WaitForAssertion(() => Assert.Contains("Binance", app.Markup), Ui.Patience);

        // The session ends (signed out in another tab), so the history request is refused.
        (await program.User.Http.GetAsync("/bff/logout")).Dispose();
        // Result is a completion source the load effect settles with the outcome; after the
        // sign-out above the request is refused, so the expected value is false.
        var load = new LoadImportHistoryRequestAction(program.User.IndividualId!.Value) { AccountId = account.Id, Result = new() };
        await app.InvokeAsync(() => program.Dispatcher.Dispatch(load));

        // WaitAsync throws a timeout if the effect never settles Result, so a hung load fails here
        // rather than hanging the test.
        Assert.False(await load.Result.Task.WaitAsync(Ui.Patience));
        // Loaded, although the request failed, is what shows the account is no longer stuck in its
        // loading state.
        app.WaitForAssertion(() => Assert.Equal(LoadingValue.Loaded, program.State<ImportState>().ImportHistory[account.Id].LoadingValue), Ui.Patience);
    }

    [Fact]
    public async Task A_trustwallet_given_a_0x_address_gets_an_ethereum_wallet()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        var transactions = new TransactionsServiceClient(program.User.Http);
        var individualId = program.User.IndividualId!.Value;
        var trustWallet = await transactions.CreateAccountAsync(individualId, new CreateAccountCommand { PlatformId = (int)DorvoVan.Common.SupportedPlatform.TrustWallet });
        var app = program.RenderApp("/individual/import");

        // The account is picked in the list by the display name the backend gave it.
        app.Click(trustWallet.DisplayName);
        app.Click("Connect Wallet");
        // The address field only appears after Connect Wallet, so typing inside WaitForAssertion
        // retries until it exists.
        app.WaitForAssertion(() => app.Find("input[placeholder^='0x']").Input("0x52908400098527886E0F7030069857D2E4169EE7"), Ui.Patience);
        await Task.Delay(1000); // the address field takes what was typed after a 500 ms pause
        await program.Press(() => app.FindAll("button").First(b => b.TextContent.Trim() == "Sync Transactions"));

        CryptoPlatformAccountDTO? wallet = null;
        // Polls up to 50 times, 200 ms apart (about 10 s), for a child account whose
        // ParentAccountId is the Trust Wallet; SingleOrDefault throws if more than one appears.
        for (var i = 0; i < 50 && wallet is null; i++, await Task.Delay(200))
            wallet = (await transactions.GetAccountsAsync(individualId)).SingleOrDefault(a => a.ParentAccountId == trustWallet.Id);
        var platforms = await new PlatformsServiceClient(program.User.Http).GetPlatformListAsync();
        // If no child appeared, wallet?.PlatformId is null and Single throws, so a missing wallet
        // fails the test as surely as a wrong platform.
        Assert.Equal("Ethereum", platforms.Single(p => p.Id == wallet?.PlatformId).Name);
    }

    [Fact]
    public async Task Cancelling_the_file_upload_modal_reports_it_canceled()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        var account = await new TransactionsServiceClient(program.User.Http)
            .CreateAccountAsync(program.User.IndividualId!.Value, new CreateAccountCommand { PlatformId = (int)SupportedPlatform.BINANCE });
        var app = program.RenderApp("/individual/import");
        app.WaitForAssertion(() => Assert.Contains("Binance", app.Markup), Ui.Patience);
        program.Dispatcher.Dispatch(new SelectAccountAction { Id = account.Id });
        // The modal's parameters need the account's platform, so this waits until IStateUtils can
        // resolve it.
        app.WaitForAssertion(() => Assert.NotNull(program.Get<IStateUtils>().GetPlatformForAccount(account.Id)), Ui.Patience);

        // Shown as ImportService.OpenFileImportModal shows it for the selected account's platform.
        Task<Result> answer = null!;
        // Show renders a component, so it runs on the renderer's dispatcher; the task is only
        // stored here and awaited after Cancel is clicked.
        await program.Renderer.Dispatcher.InvokeAsync(() => { answer = program.Get<IModalService>()
            .Show<FileImportModal, FileImportModal.Parameters, Result>(
                new FileImportModal.Parameters(program.Get<IStateUtils>().GetPlatformForAccount(account.Id)!), FileImportModal.DefaultOptions); });
        app.WaitForText("Upload Transactions");
        app.Click("Cancel");

        // A cancelled modal completes its Result with Canceled set rather than faulting the task.
        Assert.True((await answer.WaitAsync(Ui.Patience)).Canceled);
    }

    [Fact]
    public async Task Cancel_in_the_duplicate_transactions_dialog_cancels_the_import()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        var (app, answer) = await AskAboutDuplicateTransactionsAsync(program);

        app.Click("Cancel");

        // Here, unlike the file upload modal, dismissing the dialog faults the answer with
        // OperationCanceledException.
        await Assert.ThrowsAsync<OperationCanceledException>(() => answer.WaitAsync(Ui.Patience));
    }

    [Fact]
    public async Task Closing_the_duplicate_transactions_dialog_cancels_the_import()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        var (app, answer) = await AskAboutDuplicateTransactionsAsync(program);

        // The dialog's own close control (the X in its corner).
        app.WaitForAssertion(() => app.FindAll("div[blazor\\:onclick]")
            .First(d => d.ClassName?.Contains("absolute top-0 right-0 pr-6 pt-6 cursor-pointer") == true).Click(), Ui.Patience);

        // The close control ends the import exactly as Cancel does.
        await Assert.ThrowsAsync<OperationCanceledException>(() => answer.WaitAsync(Ui.Patience));
    }

    /// <summary>
    /// The import page with the answer the AwaitingResponseHandler asks the program's
    /// DuplicateTransactions feature handler for, while its dialog is shown.
    /// </summary>
    private static async Task<(IRenderedComponent<DorvoVan.UI.Blazor.Client.Web.App>, Task<string>)> AskAboutDuplicateTransactionsAsync(ProgramContext program)
    {
        // The import page gets an account to list, and its appearance below shows the page has
        // loaded before the dialog is opened.
        await new TransactionsServiceClient(program.User.Http)
            .CreateAccountAsync(program.User.IndividualId!.Value, new CreateAccountCommand { PlatformId = (int)SupportedPlatform.BINANCE });
        var app = program.RenderApp("/individual/import");
        app.WaitForAssertion(() => Assert.Contains("Binance", app.Markup), Ui.Patience);

        // Single fails if no handler or several are registered for DuplicateTransactions.
        var handler = program.Get<IEnumerable<IImportFeatureHandler>>().Single(h => h.Type == ImportFeatureType.DuplicateTransactions);
        // The payload is the JSON of a Context holding two transaction ids, which is why the
        // dialog text below reports 2 transactions.
        var feature = new ImportFeature
        {
            Id = Guid.NewGuid(), FeatureType = ImportFeatureType.DuplicateTransactions,
            ContextPayload = System.Text.Json.JsonSerializer.Serialize(new DuplicateTransactions.Context { DuplicateTransactionIds = [1, 2] }),
        };
        Task<string> answer = null!;
        // GetResultAsync shows the dialog, so it is called on the renderer's dispatcher and is not
        // awaited, leaving the answer pending for the caller.
        await program.Renderer.Dispatcher.InvokeAsync(() => { answer = handler.GetResultAsync(feature); });
        app.WaitForText("We detected 2 transactions that have already been imported.");
        return (app, answer);
    }
}

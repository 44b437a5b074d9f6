using System.Text;
using Bunit;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.UploadImportFile;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.SelectAccount;
using ImportState = DorvoVan.UI.State.Features.Individual.Import.Core.Store.ImportState;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Job 3: import data.</summary>
public class ImportTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Uploaded_csv_is_imported_and_the_import_page_shows_it_finished()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new UpdateUserStateCommand { RequiresOnboarding = false });
        await program.ConnectRealtimeAsync();
        var account = await new TransactionsServiceClient(program.User.Http)
            .CreateAccountAsync(program.User.IndividualId!.Value, new CreateAccountCommand { PlatformId = (int)SupportedPlatform.BINANCE });

        var app = program.RenderApp("/individual/import");
        app.WaitForAssertion(() => Assert.Contains("Binance", app.Markup), TimeSpan.FromSeconds(10));
        program.Dispatcher.Dispatch(new SelectAccountAction { Id = account.Id });
        var csv = string.Join('\n', Imports.Header, "2024-01-05T10:00:00Z,buy,BTC,0.5,42000,0.001,First purchase");
        program.Dispatcher.Dispatch(new UploadImportFileAction
        {
            AccountId = account.Id, FileName = "transactions.csv", ContentType = "text/csv", TimeZone = "UTC",
            Stream = new MemoryStream(Encoding.UTF8.GetBytes(csv)),
        });

        app.WaitForAssertion(() =>
            Assert.Equal(1, Assert.Single(program.State<ImportState>().ImportHistory[account.Id].Value!).TransactionCount),
            TimeSpan.FromSeconds(10));
        // The account pane lists the imported transaction once the search index is rebuilt, without a reload.
        app.WaitForAssertion(() => Assert.Contains(">1 transactions<", app.Markup), TimeSpan.FromSeconds(10));
    }
}

using Bunit;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.DeleteTransaction;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Job 5: transactions.</summary>
public class TransactionsTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Imported_transactions_are_listed_and_a_deleted_one_leaves_the_stand_in()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new UpdateUserStateCommand { RequiresOnboarding = false });
        await program.User.ImportCsvAsync(
            "2024-01-05T10:00:00Z,buy,BTC,0.5,42000,0.001,First purchase",
            "2024-03-01T09:30:00Z,sell,BTC,0.2,61000,,Took profit");
        var client = new TransactionsServiceClient(program.User.Http);
        var individualId = program.User.IndividualId!.Value;
        var stored = await client.SearchTransactionsAsync(individualId, new SearchTransactionsQuery());
        var sell = stored.TransactionsList.Single(t => t.Transaction.Description == "Took profit");

        var app = program.RenderApp("/individual/transactions");

        await app.WaitForMarkupAsync(program, "All (2)", TimeSpan.FromSeconds(40));
        var delete = new DeleteTransactionActionRequest(sell.Transaction.Id);
        program.Dispatcher.Dispatch(delete);

        Assert.True((await delete.Result.Task.WaitAsync(TimeSpan.FromSeconds(10))).success);
        var left = await client.SearchTransactionsAsync(individualId, new SearchTransactionsQuery());
        Assert.Equal("First purchase", Assert.Single(left.TransactionsList).Transaction.Description);
    }
}

/*
 * Imports one transaction, classifies it by dispatching the save action while the classify page is
 * open, and reads the classification back from the transactions service.
 */
using Bunit;
using DorvoVan.TransactionModel;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Classify.Actions.SaveClassifiedTransactions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Classify.</summary>
public class ClassifyTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Classifying_a_transaction_stores_the_classification_at_the_stand_in()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new UpdateUserStateCommand { RequiresOnboarding = false });
        // A single deposit row, so every later search must return exactly one transaction.
        await program.User.ImportCsvAsync("2024-02-01T08:00:00Z,deposit,ETH,2,2300,,Incoming");
        var client = new TransactionsServiceClient(program.User.Http);
        var individualId = program.User.IndividualId!.Value;
        var deposit = Assert.Single((await client.SearchTransactionsAsync(individualId, new SearchTransactionsQuery())).TransactionsList);

        var app = program.RenderApp("/individual/classify");
        // "All (1)" shows that the page has loaded the imported transaction.
        await app.WaitForMarkupAsync(program, "All (1)", TimeSpan.FromSeconds(40));
        var classify = new SaveClassifiedTransactionsAction { TransactionId = deposit.Transaction.Id, Classification = Classifications.StakingIncome };
        program.Dispatcher.Dispatch(classify);

        // Result becomes true once the save succeeds.
        Assert.True(await classify.Result.Task.WaitAsync(Ui.Patience));
        var stored = Assert.Single((await client.SearchTransactionsAsync(individualId, new SearchTransactionsQuery())).TransactionsList);
        // The stored classification identifier must equal the value of the chosen classification.
        Assert.Equal(Classifications.StakingIncome.Value, stored.Transaction.Classification.Identifier);
    }
}

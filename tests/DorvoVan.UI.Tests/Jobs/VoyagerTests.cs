using Bunit;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.AcceptVoyagerTerms;
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.LinkVoyagerAccount;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Job 4: partner import.</summary>
public class VoyagerTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Consent_then_link_creates_the_partner_account_and_imports_into_it()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new UpdateUserStateCommand { RequiresOnboarding = false });
        var individualId = program.User.IndividualId!.Value;

        var app = program.RenderApp("/individual/import/voyager");
        app.WaitForAssertion(() => Assert.Contains("Voyager Terms and Conditions", app.Markup), TimeSpan.FromSeconds(10));

        var accept = new AcceptVoyagerTermsRequest();
        program.Dispatcher.Dispatch(accept);
        Assert.True(await accept.Result.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        Assert.True((await new UserServiceClient(program.User.Http).GetVoyagerConsentAsync(program.User.UserId.ToString())).Consent);

        var link = new LinkVoyagerAccountActionRequest { Last4 = "1234", ZipCode = "10001" };
        program.Dispatcher.Dispatch(link);
        Assert.True(await link.Result.Task.WaitAsync(TimeSpan.FromSeconds(10)));

        var transactions = new TransactionsServiceClient(program.User.Http);
        var account = Assert.Single(await transactions.GetAccountsAsync(individualId));
        Assert.Equal((int)DorvoVan.Common.SupportedPlatform.Voyager, account.PlatformId);
        var token = Assert.Single(await transactions.GetImportTokensAsync(individualId, account.Id, null));
        Assert.Equal(ImportMethod.Voyager, token.Method);
    }
}

/*
 * Exercises the Voyager import page end to end against the in-memory backend. The first test
 * dispatches the consent and link actions directly. It then checks through the user and
 * transactions APIs that consent is stored and that exactly one account with platform id 46 now
 * exists, holding one Voyager import token. The second test seeds consent and that account first,
 * then fills the page's form and presses Import. It checks that the import landed in the seeded
 * account rather than a new one. Both tests wait on markup or store state before acting, since
 * rendering and effects finish asynchronously.
 */
using Bunit;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.AcceptVoyagerTerms;
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.LinkVoyagerAccount;
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Partner import.</summary>
public class VoyagerTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Consent_then_link_creates_the_partner_account_and_imports_into_it()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        // Clears RequiresOnboarding before the app is rendered; the wait below then expects the
        // Voyager terms on the import route.
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new UpdateUserStateCommand { RequiresOnboarding = false });
        var individualId = program.User.IndividualId!.Value;

        var app = program.RenderApp("/individual/import/voyager");
        // WaitForAssertion retries until the terms text appears or Ui.Patience runs out, so no
        // action is dispatched before the page has rendered.
        app.WaitForAssertion(() => Assert.Contains("Voyager Terms and Conditions", app.Markup), Ui.Patience);

        var accept = new AcceptVoyagerTermsRequest();
        // The request carries a TaskCompletionSource that its effect completes; awaiting it with
        // WaitAsync both waits for the effect and requires it to report true.
        program.Dispatcher.Dispatch(accept);
        Assert.True(await accept.Result.Task.WaitAsync(Ui.Patience));
        // Reads consent back from the user service, so the check covers what the server stored and
        // not just the store.
        Assert.True((await new UserServiceClient(program.User.Http).GetVoyagerConsentAsync(program.User.UserId.ToString())).Consent);

        // These are the same values the second test types into the page's two inputs.
        var link = new LinkVoyagerAccountActionRequest { Last4 = "1234", ZipCode = "10001" };
        program.Dispatcher.Dispatch(link);
        Assert.True(await link.Result.Task.WaitAsync(Ui.Patience));

        var transactions = new TransactionsServiceClient(program.User.Http);
        // Assert.Single requires the link to have created exactly one account for this individual.
        var account = Assert.Single(await transactions.GetAccountsAsync(individualId));
        Assert.Equal(46, account.PlatformId);
        var token = Assert.Single(await transactions.GetImportTokensAsync(individualId, account.Id, null));
        Assert.Equal(ImportMethod.Voyager, token.Method);
    }

    [Fact]
    public async Task The_page_imports_into_the_voyager_account_it_finds()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        var users = new UserServiceClient(program.User.Http);
        await users.SendVerificationEmailAsync(program.User.UserId.ToString(), new SendVerificationEmailCommand());
        await users.UpdateVoyagerConsentAsync(program.User.UserId.ToString(), new UpdateVoyagerConsentCommand { Consent = true });
        var transactions = new TransactionsServiceClient(program.User.Http);
        var individualId = program.User.IndividualId!.Value;
        // Creates the account up front with the same platform id the first test asserts, so the
        // page has one to find.
        var voyager = await transactions.CreateAccountAsync(individualId, new CreateAccountCommand { PlatformId = 46 });
        var app = program.RenderApp("/individual/import/voyager");

        // Both conditions must hold before typing: the consent set above must have reached
        // VoyagerOnboardingState and the seeded account must be in AccountsState.
        app.WaitForAssertion(() => Assert.True(program.State<VoyagerOnboardingState>().HasApprovedTermsAndConditions
                                               && program.State<AccountsState>().Accounts.ContainsKey(voyager.Id)), Ui.Patience);
        app.Find("input[placeholder='0001']").Input("1234");
        app.Find("input[placeholder='00010']").Input("10001");
        await program.Press(() => app.FindAll("button").First(b => b.TextContent.Trim() == "Import"));

        // Success is seen as navigation to the import page with partner=voyager in the query.
        app.WaitForAssertion(() => Assert.EndsWith("individual/import?partner=voyager", program.Navigation.Uri), Ui.Patience);
        // A single account whose id is the seeded one shows the import reused it instead of
        // creating a second.
        Assert.Equal(voyager.Id, Assert.Single(await transactions.GetAccountsAsync(individualId)).Id);
    }
}

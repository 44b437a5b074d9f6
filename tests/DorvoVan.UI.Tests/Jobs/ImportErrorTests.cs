/*
 * Covers refused imports. Connecting a wallet with no address, and importing from Voyager without
 * consent, both show a refusal on the page. The backend then still holds no credentials and no
 * linked accounts. Buttons are found by their text, and the consent modal is dismissed by clicking
 * its backdrop.
 */
using AngleSharp.Dom;
using Bunit;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Blazor.Client.Web;
using DorvoVan.UI.Tests.Support;
using Microsoft.AspNetCore.Components.Web;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Error paths of import data and partner import.</summary>
public class ImportErrorTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Connecting_a_wallet_without_an_address_is_refused_and_stores_nothing()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await program.OnboardedAsync();
        var transactions = new TransactionsServiceClient(program.User.Http);
        // A Bitcoin account is created first, so the check below can confirm that it stays without
        // credentials.
        await transactions.CreateAccountAsync(program.User.IndividualId!.Value,
            new CreateAccountCommand { PlatformId = (int)DorvoVan.Common.SupportedPlatform.Bitcoin });
        var app = program.RenderApp("/individual/import");

        app.Click("Bitcoin");
        app.Click("Connect Wallet");
        app.WaitForAssertion(() => app.Find("input[placeholder='Paste your wallet address here...']"), Ui.Patience);
        // The modal renders before the page: its Connect Wallet button is the first one.
        _ = ButtonShowing(app, "Connect Wallet").ClickAsync(new MouseEventArgs());

        // The validation message proves that the empty address was refused before anything was
        // saved.
        await app.WaitForMarkupAsync(program, "'Wallet Address' must not be empty.", TimeSpan.FromSeconds(40));
        // The only account still has no credentials.
        var stored = Assert.Single(await transactions.GetAccountsAsync(program.User.IndividualId!.Value));
        Assert.Empty(stored.AccountCredentials);
    }

    [Fact]
    public async Task Linking_voyager_without_consent_asks_for_it_again_and_links_nothing()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await program.OnboardedAsync();
        var users = new UserServiceClient(program.User.Http);
        await users.SendVerificationEmailAsync(program.User.UserId.ToString(), new SendVerificationEmailCommand());
        var app = program.RenderApp("/individual/import/voyager");
        app.WaitForText("Voyager Terms and Conditions");
        // Declining closes the modal and leaves consent unset, and the form underneath becomes
        // reachable.
        DeclineTheConsent(app);

        // Filling the field is retried until the input renders after the modal has closed.
        app.WaitForAssertion(() => app.Find("input[placeholder='0001']").Input("1234"), Ui.Patience);
        app.Find("input[placeholder='00010']").Input("10001");
        // Without consent, Import opens the terms again instead of linking.
        _ = ButtonShowing(app, "Import").ClickAsync(new MouseEventArgs());

        app.WaitForText("Voyager Terms and Conditions");
        DeclineTheConsent(app);
        // Consent is still false and no account was linked.
        Assert.False((await users.GetVoyagerConsentAsync(program.User.UserId.ToString())).Consent);
        Assert.Empty(await new TransactionsServiceClient(program.User.Http).GetAccountsAsync(program.User.IndividualId!.Value));
    }

    /// <summary>
    /// Returns the first button in markup order with that exact trimmed text.
    /// </summary>
    private static IElement ButtonShowing(IRenderedComponent<App> app, string text) =>
        app.FindAll("button").First(b => b.TextContent.Trim() == text);

    /// <summary>Clicks the dimmed page beside the consent modal, which closes it unaccepted, and waits until it has gone.</summary>
    private static void DeclineTheConsent(IRenderedComponent<App> app)
    {
        // Handlers show up as blazor:onclick attributes, so the colon is escaped in the selector.
        // The class fragment picks out the backdrop, and the click is retried until it renders.
        app.WaitForAssertion(() => app.FindAll("div[blazor\\:onclick]")
            .First(d => d.ClassName?.Contains("bottom-0 m-0 w-full overflow-hidden") == true).Click(), Ui.Patience);
        app.WaitForAssertion(() => Assert.DoesNotContain("Voyager Terms and Conditions", app.Markup), Ui.Patience);
    }
}

using AngleSharp.Dom;
using Bunit;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Blazor.Client.Web;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Components;
using DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Models;
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.Tests.Support;
using Microsoft.AspNetCore.Components.Web;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>
/// Error paths of billing, invitations, agent and support: what the program refuses and reports.
/// That of reports (a download refused behind the purchase check) is tested in ReportsTests.
/// </summary>
public class AccountsErrorTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    /// <summary>
    /// On the expert-review checkout, Buy Now stays disabled while the card number is incomplete
    /// (CheckoutButton), and the Stripe stand-in's decline is reported (PaymentElements.HandlePaymentFailed).
    /// </summary>
    [Fact]
    public async Task Expert_review_checkout_refuses_an_incomplete_card_and_reports_the_declined_payment()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        var confirm = program.JSInterop.SetupVoid("Checkout.confirmPurchase");
        var app = program.RenderApp("/individual/expert-review");
        app.WaitForAssertion(() => app.FindComponent<PaymentElements>(), Ui.Patience);
        var card = app.FindComponent<PaymentElements>().Instance;
        IElement BuyNow() => app.FindAll("button").Single(b => b.TextContent.Trim() == "Buy Now");

        // The stand-in card field reports what the user typed, as app.js forwards Stripe's change events.
        await app.InvokeAsync(() => card.HandleCardDetailsChange(new StripeValidation { Complete = false, Empty = false }));
        Assert.True(BuyNow().HasAttribute("disabled"));

        await app.InvokeAsync(() => card.HandleCardDetailsChange(new StripeValidation { Complete = true, Empty = false }));
        app.WaitForAssertion(() => Assert.False(BuyNow().HasAttribute("disabled")), Ui.Patience);
        app.Click("Buy Now");
        app.WaitForAssertion(() => Assert.Single(confirm.Invocations), Ui.Patience);
        // app.js hands the stand-in Stripe's card error to HandlePaymentFailed.
        await app.InvokeAsync(() => card.HandlePaymentFailed("Payments cannot be completed in this environment."));
        confirm.SetVoidResult();

        app.WaitForText("Payments cannot be completed in this environment.");
        Assert.Empty(await new BillingServiceClient(program.User.Http).GetPurchasesAsync(program.User.UserId.ToString()));
    }

    /// <summary>InviteAgentModalFormValidator refuses a malformed tax professional email.</summary>
    [Fact]
    public async Task Inviting_a_tax_professional_with_a_malformed_email_is_refused_and_nothing_is_stored()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        var app = program.RenderApp("/individual/invitations");

        app.Click("Invite Tax Professional");
        app.WaitForText("Invite Your Tax Professional");
        Labelled(app, "Your Name").Input("Ada Lovelace");
        Labelled(app, "Tax Professional Name").Input("Pro");
        Labelled(app, "Tax Professional Email").Input("not-an-email");
        app.Click("Send Invite");

        app.WaitForText("Recipient email is not a proper email address");
        await Task.Delay(500);
        Assert.DoesNotContain("Invite successfully sent", app.Text());
        Assert.Empty(await new UserServiceClient(program.User.Http).GetInvitationsAllAsync(program.User.UserId.ToString(), null!));
    }

    /// <summary>The agent's Change Name form (UpdateNameModalFormValidator) refuses a blank first name.</summary>
    [Fact]
    public async Task An_agent_saving_a_blank_first_name_is_refused_and_the_name_is_not_stored()
    {
        await using var program = await ProgramContext.StartAsync(backend, "agent");
        var app = program.RenderApp("/agent/settings");

        app.WaitForText("BASIC INFORMATION");
        // The first Change is the name's; the page awaits the modal in the handler.
        _ = app.FindAll("button").First(b => b.TextContent.Trim() == "Change").ClickAsync(new MouseEventArgs());
        app.WaitForAssertion(() => app.Find("input[placeholder='User Last Name']"), Ui.Patience);
        app.Find("input[placeholder='User First Name']").Input("");
        app.Find("input[placeholder='User Last Name']").Input("Smith");
        app.Click("Save");

        app.WaitForText("'First Name' must not be empty.");
        await Task.Delay(500);
        Assert.DoesNotContain("Your name has been updated", app.Text());
        Assert.NotEqual("Smith", (await new UserServiceClient(program.User.Http).GetAgentAsync(program.User.AgentId!.Value)).LastName);
    }

    /// <summary>Searching an email that no user has shows "User not found" and selects no one.</summary>
    [Fact]
    public async Task Support_searching_an_email_no_user_has_shows_user_not_found()
    {
        await using var program = await ProgramContext.StartAsync(backend, "support");
        var app = program.RenderApp("/support/dashboard");
        var nobody = $"nobody-{Guid.NewGuid():N}@example.com";

        app.WaitForAssertion(() => app.Find("input[placeholder=\"Enter a user's email address\"]"), Ui.Patience);
        app.Find("input[placeholder=\"Enter a user's email address\"]").Input(nobody);
        app.Click("Search");

        app.WaitForText("User not found");
        Assert.Null(program.State<SupportState>().SelectedUser);
        var lookup = await Assert.ThrowsAsync<ApiException>(() => new UserServiceClient(program.User.Http).GetUserByEmailAsync(nobody));
        Assert.Equal(404, lookup.StatusCode);
    }

    private static IElement Labelled(IRenderedComponent<App> app, string label)
    {
        var element = app.FindAll("label").Last(l => l.TextContent.Trim() == label);
        while (element.QuerySelector("input") is null)
            element = element.ParentElement!;
        return element.QuerySelector("input")!;
    }
}

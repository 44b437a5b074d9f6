/*
 * Checks billing through the page, the store and the billing service. An unpaid user sees no
 * purchases and the starting tier, and completing a checkout that was never paid reports failure
 * and stores nothing.
 */
using Bunit;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Features.Individual.Billing.Actions.LoadBillingTierProgress;
using DorvoVan.UI.State.Features.Individual.Billing.Store;
using DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Actions.CompletePayment;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Billing and checkout.</summary>
public class BillingTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Billing_shows_no_purchases_and_the_tier_and_an_unpaid_checkout_stores_none()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        var userId = program.User.UserId.ToString();
        // Onboarding is marked done before rendering the billing page.
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(userId, new UpdateUserStateCommand { RequiresOnboarding = false });
        var billing = new BillingServiceClient(program.User.Http);
        var year = DateTime.UtcNow.Year;

        var app = program.RenderApp("/individual/billing");
        app.WaitForText("No purchases for this account");

        // The tier progress is requested directly through the dispatcher and keyed by the current
        // UTC year.
        program.Dispatcher.Dispatch(new LoadBillingTierProgressActionRequest(year));
        // Waits until the state's entry for that year exists and is Loaded; a missing entry counts
        // as not yet loaded.
        app.WaitForAssertion(() => Assert.Equal(LoadingValue.Loaded,
            program.State<BillingState>().BillingTierProgressByYear.GetValueOrDefault(year)?.LoadingValue), Ui.Patience);
        var progress = program.State<BillingState>().BillingTierProgressByYear[year];
        // A fresh user is expected at tier "Starter" with 0 of a 100 threshold.
        Assert.Equal(("Starter", 0, 100), (progress.TierName, progress.Current, progress.Threshold));

        var checkout = await billing.CalculateCheckoutAsync(userId, year, null!, null!, null, null!);
        // The invoice and payment intent come from a calculated checkout that was never paid.
        var payment = new CompletePaymentActionRequest { InvoiceId = checkout.InvoiceId, PaymentIntentId = checkout.PaymentIntentId };
        program.Dispatcher.Dispatch(payment);

        // The action's Result task gives false for the unpaid intent, within Ui.Patience.
        Assert.False(await payment.Result.Task.WaitAsync(Ui.Patience));
        Assert.Empty(await billing.GetPurchasesAsync(userId));
    }
}

/*
 * Signs users in through the shared BackendFactory fixture, imports CSV rows for them, and drives
 * the billing client over each user's HttpClient. One test walks the purchase flow from tier
 * progress through checkout to a refused payment completion. The other shows that billing data is
 * closed to other users.
 */
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Backend;

/// <summary>The billing stand-in answers unpaid, as the 005 client meets it.</summary>
public class BillingBackendTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Checkout_is_priced_from_the_years_transactions_but_the_payment_never_completes()
    {
        var user = await backend.SignInAsync();
        // One buy and one sell in 2024 give the two transactions that the tier progress counts
        // below.
        await user.ImportCsvAsync("2024-01-05T10:00:00Z,buy,BTC,1,20000,,", "2024-03-01T09:30:00Z,sell,BTC,0.5,30000,,");
        var client = new BillingServiceClient(user.Http);
        var userId = user.UserId.ToString();

        Assert.Empty(await client.GetPurchasesAsync(userId));
        var progress = await client.GetBillingTierProgressAsync(user.IndividualId!.Value, 2024);
        Assert.Equal(2, progress.Current);
        Assert.False(progress.IsUnlimited);

        var checkout = await client.CalculateCheckoutAsync(userId, 2024, null, null, true, null);
        // The checkout total in cents must equal the sum of its line items, so the invoice cannot
        // drift from its parts.
        Assert.Equal(checkout.LineItems.Sum(i => i.Amount), checkout.TotalAmountInCents);
        Assert.Equal(2, checkout.LineItems.Count);
        Assert.Contains(checkout.LineItems, i => i.LineItemType == LineItemType.AddOn);

        // Completing the payment with the invoice and intent ids from the checkout is answered
        // with 400, and the purchase list stays empty afterwards.
        var refused = await Assert.ThrowsAsync<ApiException<ErrorModel>>(() => client.CompletePaymentAsync(userId,
            new CompletePaymentCommand { InvoiceId = checkout.InvoiceId, PaymentIntentId = checkout.PaymentIntentId }));
        Assert.Equal(400, refused.StatusCode);
        Assert.Equal("The payment has not been confirmed.", refused.Result.LocalizedMessage);
        Assert.Empty(await client.GetPurchasesAsync(userId));
    }

    [Fact]
    public async Task Another_users_billing_is_refused()
    {
        var owner = await backend.SignInAsync();
        // A second sign-in gives a different user, whose client then asks for the first user's
        // purchases and gets 403.
        var other = new BillingServiceClient((await backend.SignInAsync()).Http);

        var refused = await Assert.ThrowsAsync<ApiException<ErrorModel>>(() => other.GetPurchasesAsync(owner.UserId.ToString()));

        Assert.Equal(403, refused.StatusCode);
        Assert.Equal("You have no access to this account.", refused.Result.LocalizedMessage);
    }
}

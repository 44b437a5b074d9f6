using System.Collections.Concurrent;
using System.Globalization;
using System.Security.Cryptography;
using DorvoVan.Stubs.Backend.Api.Transactions;
using DorvoVan.Stubs.Backend.Bff;
using DorvoVan.UI.API.Clients.BillingService;
using static DorvoVan.Stubs.Backend.Api.Transactions.StandInHttp;

namespace DorvoVan.Stubs.Backend.Api.Billing;

/// <summary>
/// Stands in for the billing service (billing-service/). It answers unpaid: no purchase exists and
/// completing a payment is refused, since the payment stand-in never confirms one. Prices, tier
/// progress and checkout totals are computed from the report tiers below and from the number of
/// the individual's stored transactions in the year. Discount codes and the referral program
/// (promoters, payouts, referral emails) are kept in memory.
/// </summary>
public class BillingServiceStandIn : IApiStandIn
{
    /// <summary>The billing plan the tiers are measured in (the client's CheckoutInfo constants).</summary>
    private const string BillingPlanType = "TransactionCountBillingPlan";
    private const string ThresholdKey = "TransactionCountThreshold";

    /// <summary>The report tiers on sale: a tier covers up to its threshold of transactions a year (none: unlimited).</summary>
    private static readonly (string Id, string Name, int? Threshold, int PriceInCents)[] Tiers =
    [
        ("tier-starter", "Starter", 100, 4900),
        ("tier-standard", "Standard", 1500, 9900),
        ("tier-pro", "Pro", 10000, 19900),
        ("tier-unlimited", "Unlimited", null, 49900),
    ];

    private static readonly (string Id, string Name, int PriceInCents) ExpertReview = ("expert-review", "Expert Review", 29900);

    /// <summary>The discount on next year's report bought together with this year's.</summary>
    private const int BundleDiscountPercentage = 20;

    /// <summary>The referral campaign the client's referral page shows (its promotions' CampaignId).</summary>
    private const int ReferralCampaignId = 1685;
    private static readonly Offer ReferralOffer = new() { Id = 1, Name = "Referral reward", Type = "percentage", Unit = "percent", Amount = 20, PerOfSale = 20 };

    private readonly ConcurrentDictionary<string, List<PurchaseModel>> _purchases = new();
    private readonly ConcurrentDictionary<string, CheckoutPaymentModel> _openInvoices = new();
    private readonly List<DiscountModel> _discounts = [];
    private readonly ConcurrentDictionary<string, Promoter> _promoters = new();
    private readonly ConcurrentDictionary<int, List<Payout>> _payouts = new();
    private readonly ConcurrentDictionary<int, HashSet<string>> _referralEmails = new();
    private int _nextPromoterId;

    public void Map(RouteGroupBuilder api)
    {
        var services = ((IEndpointRouteBuilder)api).ServiceProvider;
        var billing = api.MapGroup("/billing-service/billing");

        billing.MapGet("/user/{userId}", (HttpContext context, string userId) =>
            WithUser(context, userId, account => Json(new GetUserResult { CustomerId = CustomerId(account) })));

        billing.MapGet("/user/{userId}/purchases", (HttpContext context, string userId) =>
            WithUser(context, userId, account => Json(Purchases(account))));

        billing.MapGet("/expert-review-info", () => Json(new ExpertReviewInfo { Enabled = true }));

        billing.MapGet("/user/{userId}/checkout-info", (HttpContext context, string userId, int? year) =>
            WithUser(context, userId, account => Json(new CheckoutInfoModel
            {
                BillingPlanType = BillingPlanType,
                ReportTiers = TierModels(),
                AddOns = [new AddOnModel { Id = ExpertReview.Id, Name = ExpertReview.Name, PriceInCents = ExpertReview.PriceInCents, Purchased = false }],
                ReportBundleOffer = new ReportBundleOfferModel
                {
                    TaxYear = (year ?? DateTime.UtcNow.Year) + 1,
                    DiscountPercentage = BundleDiscountPercentage,
                    ReportTiers = TierModels(),
                },
            })));

        billing.MapGet("/user/{userId}/calculate-checkout", (HttpContext context, string userId, int? year, string? selectedReportTierId,
                string? discountCode, bool? includeExpertReview, string? selectedBundleReportTierId) =>
            WithUser(context, userId, account =>
            {
                var taxYear = year ?? DateTime.UtcNow.Year;
                var count = account.IndividualId is { } individualId ? TransactionCount(services, individualId, taxYear) : 0;
                var tier = selectedReportTierId == null ? TierFor(count) : Tiers.FirstOrDefault(t => t.Id == selectedReportTierId);
                if (tier.Id == null)
                    return BadRequest("The report tier does not exist.");
                if (tier.Threshold < count)
                    return BadRequest($"The {tier.Name} tier covers {tier.Threshold} transactions; {taxYear} has {count}.");

                var items = new List<LineItemModel>
                {
                    new() { Name = $"{taxYear} {tier.Name} tax report", Amount = tier.PriceInCents, LineItemType = LineItemType.PendingPurchase, CurrentTierLimit = tier.Threshold },
                };
                if (selectedBundleReportTierId != null)
                {
                    if (Tiers.FirstOrDefault(t => t.Id == selectedBundleReportTierId) is not { Id: not null } bundle)
                        return BadRequest("The bundled report tier does not exist.");
                    items.Add(new LineItemModel
                    {
                        Name = $"{taxYear + 1} {bundle.Name} tax report",
                        Amount = bundle.PriceInCents - Percent(bundle.PriceInCents, BundleDiscountPercentage),
                        LineItemType = LineItemType.PendingPurchase,
                        CurrentTierLimit = bundle.Threshold,
                    });
                }
                if (includeExpertReview == true)
                    items.Add(ExpertReviewItem());
                if (!string.IsNullOrWhiteSpace(discountCode))
                {
                    DiscountModel? discount;
                    lock (_discounts)
                        discount = _discounts.FirstOrDefault(d => d.IsEnabled && string.Equals(d.Code, discountCode.Trim(), StringComparison.OrdinalIgnoreCase));
                    if (discount == null)
                        return BadRequest("The discount code is not valid.");
                    items.Add(new LineItemModel
                    {
                        Name = $"Discount {discount.Code} ({discount.DiscountPercent.ToString(CultureInfo.InvariantCulture)}%)",
                        Amount = -Percent(items.Sum(i => i.Amount), discount.DiscountPercent),
                        LineItemType = LineItemType.Discount,
                    });
                }

                var checkout = OpenInvoice(items);
                checkout.SelectedReportTierId = tier.Id;
                checkout.SelectedBundleReportTierId = selectedBundleReportTierId;
                return Json(checkout);
            }));

        billing.MapGet("/user/{userId}/expert-review-checkout", (HttpContext context, string userId) =>
            WithUser(context, userId, _ => Json(OpenInvoice([ExpertReviewItem()]))));

        // The payment stand-in never confirms a payment, so no invoice is ever paid.
        billing.MapPost("/user/{userId}/complete-payment", async (HttpContext context, string userId) =>
        {
            var command = await ReadAsync<CompletePaymentCommand>(context.Request);
            return WithUser(context, userId, _ => command.InvoiceId != null && _openInvoices.TryGetValue(command.InvoiceId, out var invoice)
                                                  && invoice.PaymentIntentId == command.PaymentIntentId
                ? BadRequest("The payment has not been confirmed.")
                : Error(StatusCodes.Status404NotFound, "The invoice was not found."));
        });

        billing.MapGet("/individuals/{individualId:guid}/billing-tier-progress", (HttpContext context, Guid individualId, int? year) =>
        {
            if (!MayAccess(context, individualId))
                return Forbidden();
            var count = TransactionCount(services, individualId, year ?? DateTime.UtcNow.Year);
            var tier = TierFor(count);
            return Json(new BillingTierProgress
            {
                Current = count,
                Threshold = tier.Threshold,
                RebatableMicroTxCount = 0,
                IsUnlimited = tier.Threshold == null,
                TierName = tier.Name,
            });
        });

        MapDiscounts(billing);
        MapPromoters(billing);
    }

    private void MapDiscounts(RouteGroupBuilder billing)
    {
        billing.MapGet("/discounts", (HttpContext context) =>
        {
            if (!IsStaff(context))
                return Forbidden();
            lock (_discounts)
                return Json(_discounts.ToList());
        });

        billing.MapPost("/discounts/create", async (HttpContext context) =>
        {
            if (!IsStaff(context))
                return Forbidden();
            var command = await ReadAsync<CreateDiscountCommand>(context.Request);
            var code = command.Code?.Trim() ?? "";
            if (code.Length == 0 || command.Percentage is <= 0 or > 100)
                return BadRequest("A discount needs a code and a percentage above 0 and at most 100.");

            lock (_discounts)
            {
                if (_discounts.Any(d => string.Equals(d.Code, code, StringComparison.OrdinalIgnoreCase)))
                    return BadRequest($"The discount code {code} already exists.");
                var discount = new DiscountModel { Id = Guid.NewGuid().ToString(), Code = code, DiscountPercent = command.Percentage, IsEnabled = true };
                _discounts.Add(discount);
                return Json(discount, StatusCodes.Status201Created);
            }
        });

        billing.MapPost("/discounts/toggle", async (HttpContext context) =>
        {
            if (!IsStaff(context))
                return Forbidden();
            var command = await ReadAsync<ToggleDiscountCommand>(context.Request);
            lock (_discounts)
            {
                if (_discounts.FirstOrDefault(d => d.Id == command.Id) is not { } discount)
                    return Error(StatusCodes.Status404NotFound, "The discount was not found.");
                discount.IsEnabled = !discount.IsEnabled;
            }
            return Results.Ok();
        });
    }

    /// <summary>
    /// A user joins the referral program when it first asks for its promoter. Its balance is what
    /// its referrals earned (nothing, as nobody pays) less what was paid out.
    /// </summary>
    private void MapPromoters(RouteGroupBuilder billing)
    {
        billing.MapGet("/promoters/{userId}", (HttpContext context, string userId) =>
            WithUser(context, userId, account => Json(GetPromoter(context, account))));

        billing.MapPatch("/promoters/{userId}", async (HttpContext context, string userId) =>
        {
            var command = await ReadAsync<UpdatePromoterCommand>(context.Request);
            return WithUser(context, userId, account =>
            {
                if (command.PaypalEmail is { } email && !email.Contains('@'))
                    return BadRequest("Enter a valid PayPal email address.");
                var promoter = GetPromoter(context, account);
                promoter.Profile.PaypalEmail = command.PaypalEmail ?? promoter.Profile.PaypalEmail;
                return Json(promoter);
            });
        });

        billing.MapDelete("/promoters/{userId}", (HttpContext context, string userId) =>
            WithUser(context, userId, account =>
            {
                if (!_promoters.TryRemove(account.UserId.ToString(), out var promoter))
                    return Error(StatusCodes.Status404NotFound, "The promoter was not found.");
                _payouts.TryRemove(promoter.Id, out _);
                _referralEmails.TryRemove(promoter.Id, out _);
                return Results.NoContent();
            }));

        billing.MapGet("/promoters/{userId}/payouts", (HttpContext context, string userId, int? promoterId, int? campaignId, PayoutStatus? payoutStatus) =>
            WithUser(context, userId, account =>
            {
                var promoter = GetPromoter(context, account);
                var payouts = _payouts.GetOrAdd(promoter.Id, _ => []);
                lock (payouts)
                    return Json(payouts
                        .Where(p => promoterId == null || p.Promoter?.Id == promoterId)
                        .Where(p => campaignId == null || p.Campaign?.Id == campaignId)
                        .Where(p => payoutStatus == null || string.Equals(p.Status, payoutStatus.ToString(), StringComparison.OrdinalIgnoreCase))
                        .ToList());
            }));

        billing.MapPost("/promoters/{userId}/payouts", (HttpContext context, string userId) =>
            WithUser(context, userId, account =>
            {
                var promoter = GetPromoter(context, account);
                if (string.IsNullOrEmpty(promoter.Profile.PaypalEmail))
                    return BadRequest("Set a PayPal email before asking for a payout.");
                if (promoter.CurrentBalance.Cash <= 0)
                    return BadRequest("There is no balance to pay out.");

                var payouts = _payouts.GetOrAdd(promoter.Id, _ => []);
                lock (payouts)
                    payouts.Add(new Payout
                    {
                        Id = payouts.Count + 1,
                        Status = nameof(PayoutStatus.Pending),
                        Amount = promoter.CurrentBalance.Cash,
                        Unit = "cash",
                        CreatedAt = DateTimeOffset.UtcNow,
                        Reward = ReferralOffer,
                        Campaign = new Campaign { Id = ReferralCampaignId, Name = ReferralOffer.Name },
                    });
                return Results.Ok();
            }));

        billing.MapPost("/promoters/{userId}/invite", async (HttpContext context, string userId) =>
        {
            var command = await ReadAsync<SendReferralEmailCommand>(context.Request);
            return WithUser(context, userId, account =>
            {
                var addresses = (command.EmailAddresses ?? []).Select(a => a.Trim()).Where(a => a.Length > 0).ToList();
                if (addresses.Count == 0 || addresses.Any(a => !a.Contains('@')))
                    return BadRequest("Enter valid email addresses.");
                var promoter = GetPromoter(context, account);
                var sent = _referralEmails.GetOrAdd(promoter.Id, _ => new HashSet<string>(StringComparer.OrdinalIgnoreCase));
                lock (sent)
                    sent.UnionWith(addresses);
                return Json(true);
            });
        });
    }

    private Promoter GetPromoter(HttpContext context, Account account)
    {
        var promoter = _promoters.GetOrAdd(account.UserId.ToString(), _ =>
        {
            var id = Interlocked.Increment(ref _nextPromoterId);
            var refId = Convert.ToHexString(RandomNumberGenerator.GetBytes(4)).ToLowerInvariant();
            return new Promoter
            {
                Id = id,
                CustId = CustomerId(account),
                Email = account.Email,
                DefaultPromotionId = id,
                DefaultRefId = refId,
                Profile = new Profile { Id = id },
                Promotions =
                [
                    new Promotion
                    {
                        Id = id,
                        Status = "active",
                        RefId = refId,
                        PromoCode = refId.ToUpperInvariant(),
                        PromoterId = id,
                        CampaignId = ReferralCampaignId,
                        ReferralLink = new Uri($"{context.Request.Scheme}://{context.Request.Host}/?ref={refId}"),
                        CurrentOffer = ReferralOffer,
                        CurrentReferralReward = ReferralOffer,
                    },
                ],
            };
        });

        // Nobody pays, so referrals earn nothing: the balances follow from the payouts alone.
        var paid = _payouts.TryGetValue(promoter.Id, out var payouts) ? payouts.Where(p => p.DatePaid != null).Sum(p => p.Amount) : 0;
        var leads = _referralEmails.TryGetValue(promoter.Id, out var emails) ? emails.Count : 0;
        promoter.Email = account.Email;
        promoter.EarningsBalance = new Balance();
        promoter.PaidBalance = new Balance { Cash = paid };
        promoter.CurrentBalance = new Balance { Cash = -paid };
        foreach (var promotion in promoter.Promotions)
            promotion.LeadsCount = leads;
        return promoter;
    }

    private List<PurchaseModel> Purchases(Account account) => _purchases.GetOrAdd(account.UserId.ToString(), _ => []);

    private static string CustomerId(Account account) => "cus_" + account.UserId.ToString("N")[..14];

    private static List<ReportTierModel> TierModels() => Tiers.Select((tier, index) => new ReportTierModel
    {
        Id = tier.Id,
        Name = tier.Name,
        Index = index,
        PriceInCents = tier.PriceInCents,
        Availability = ReportTierPurchaseAvailability.Available,
        Metadata = tier.Threshold is { } threshold
            ? new Dictionary<string, string> { [ThresholdKey] = threshold.ToString(CultureInfo.InvariantCulture) }
            : new Dictionary<string, string>(),
    }).ToList();

    /// <summary>The smallest tier that covers the number of transactions.</summary>
    private static (string Id, string Name, int? Threshold, int PriceInCents) TierFor(int transactions) =>
        Tiers.First(t => t.Threshold == null || t.Threshold >= transactions);

    /// <summary>The individual's stored transactions (not ignored) dated in the year.</summary>
    private static int TransactionCount(IServiceProvider services, Guid individualId, int year) =>
        TransactionStore.For(services).Entries(individualId)
            .Where(e => !e.Ignored && e.Timestamp.Year == year)
            .Select(e => e.TransactionId)
            .Distinct()
            .Count();

    private static LineItemModel ExpertReviewItem() =>
        new() { Name = ExpertReview.Name, Amount = ExpertReview.PriceInCents, LineItemType = LineItemType.AddOn };

    /// <summary>An invoice for the items, with the payment intent the checkout form hands to the payment stand-in.</summary>
    private CheckoutPaymentModel OpenInvoice(List<LineItemModel> items)
    {
        var paymentIntentId = "pi_" + Convert.ToHexString(RandomNumberGenerator.GetBytes(12)).ToLowerInvariant();
        var checkout = new CheckoutPaymentModel
        {
            LineItems = items,
            TotalAmountInCents = Math.Max(0, items.Sum(i => i.Amount)),
            InvoiceId = "in_" + Convert.ToHexString(RandomNumberGenerator.GetBytes(12)).ToLowerInvariant(),
            PaymentIntentId = paymentIntentId,
            PaymentIntentSecret = paymentIntentId + "_secret_" + Convert.ToHexString(RandomNumberGenerator.GetBytes(12)).ToLowerInvariant(),
        };
        _openInvoices[checkout.InvoiceId] = checkout;
        return checkout;
    }

    private static int Percent(int amount, double percentage) =>
        (int)Math.Round(amount * percentage / 100, MidpointRounding.AwayFromZero);

    /// <summary>Runs the handler for the user in the URL when the caller may work on it.</summary>
    private static IResult WithUser(HttpContext context, string userId, Func<Account, IResult> handler)
    {
        if (!MayAccessUser(context, userId))
            return Forbidden();
        return Guid.TryParse(userId, out var id) && Accounts(context).Get(id) is { } account
            ? handler(account)
            : Error(StatusCodes.Status404NotFound, "The user was not found.");
    }

    private static IResult Error(int statusCode, string message) => Json(new ErrorModel { LocalizedMessage = message }, statusCode);

    private static IResult BadRequest(string message) => Error(StatusCodes.Status400BadRequest, message);

    private static IResult Forbidden() => Error(StatusCodes.Status403Forbidden, "You have no access to this account.");
}

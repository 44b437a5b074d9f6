/*
 * Checks the referral settings page. It must render the promoter's referral link as reported by
 * the billing service. A referral-email request is then dispatched straight to the store, and the
 * lead count the billing service records is checked.
 */
using System.Collections.Immutable;
using Bunit;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Features.User.Promoter.Actions.SendReferralEmail;
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Settings, referral.</summary>
public class SettingsReferralTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Referral_page_shows_the_promoter_link_and_a_referral_email_is_stored()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        var userId = program.User.UserId.ToString();
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(userId, new UpdateUserStateCommand { RequiresOnboarding = false });
        var billing = new BillingServiceClient(program.User.Http);

        var app = program.RenderApp("/individual/settings/referral");

        app.WaitForText("INVITE FRIENDS AND EARN");
        // Single() requires exactly one promotion; its link must then appear in the rendered
        // markup.
        var link = (await billing.GetPromoterAsync(userId)).Promotions.Single().ReferralLink.OriginalString;
        app.WaitForAssertion(() => Assert.Contains(link, app.Markup), Ui.Patience);

        // The send goes through the store action directly rather than through the page's form.
        program.Dispatcher.Dispatch(new SendReferralEmailRequest { EmailAddresses = ImmutableList.Create("friend@example.com") });

        app.WaitForAssertion(() => Assert.True(program.State<PromoterState>().SendReferralEmailSucceeded), Ui.Patience);
        // One address sent must give exactly one lead on the single promotion.
        Assert.Equal(1, (await billing.GetPromoterAsync(userId)).Promotions.Single().LeadsCount);
    }
}

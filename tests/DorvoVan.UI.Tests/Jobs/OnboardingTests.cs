/*
 * Tests the last onboarding step, opened directly with step=5. With the email verified through a
 * resend, "Let's Go!" moves to the import page and the server clears the onboarding flag. Without
 * verification the page refuses and the flag stays set.
 */
using Bunit;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Onboarding.</summary>
public class OnboardingTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Verified_email_completes_onboarding_and_opens_the_import()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        // Only this test connects realtime before rendering; the unverified test leaves it
        // unconnected.
        await program.ConnectRealtimeAsync();
        var app = program.RenderApp("/individual/onboarding?step=5");
        app.WaitForText("Blast off!");

        app.Click("resend email now");
        app.WaitForText("Email sent! Please check your inbox.");
        // Waits for the not-received prompt to go away, so "Let's Go!" is pressed only once the
        // page counts the email as verified.
        app.WaitForAssertion(() => Assert.DoesNotContain("received your email yet", app.Text()), Ui.Patience);
        app.Click("Let's Go!");

        app.WaitForAssertion(() => Assert.EndsWith("/individual/import", program.Navigation.Uri), Ui.Patience);
        // Reads the user state back from the user service, so the check covers the server and not
        // just the navigation.
        Assert.False((await new UserServiceClient(program.User.Http).GetUserStateAsync(program.User.UserId.ToString())).RequiresOnboarding);
    }

    [Fact]
    public async Task Unverified_email_keeps_the_user_in_onboarding()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        var app = program.RenderApp("/individual/onboarding?step=5");

        app.Click("Let's Go!");

        app.WaitForText("Please complete email verification before entering the app.");
        // The refusal must also leave the server flag set.
        Assert.True((await new UserServiceClient(program.User.Http).GetUserStateAsync(program.User.UserId.ToString())).RequiresOnboarding);
    }
}

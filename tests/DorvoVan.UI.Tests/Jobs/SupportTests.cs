/*
 * Tests the support dashboard. A support user looks up a separately signed-in individual by email.
 * The account is then locked and unlocked by dispatching ChangeUserStateActionRequest, with
 * LockoutEnd checked through the user service and a fresh sign-in tried while locked. ChangeAsync
 * turns the action's success and failure callbacks into one awaitable task.
 */
using Bunit;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Features.Support.Core.Actions.ChangeUserState;
using DorvoVan.UI.State.Features.Support.Core.Enums;
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Support.</summary>
public class SupportTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Support_finds_a_user_by_email_and_disabling_then_enabling_is_stored()
    {
        // The customer is signed in before the support program starts, so the account exists when
        // searched for.
        var customer = await backend.SignInAsync("individual");
        await using var program = await ProgramContext.StartAsync(backend, "support");
        var users = new UserServiceClient(program.User.Http);
        var app = program.RenderApp("/support/dashboard");

        app.WaitForAssertion(() => app.Find("input[placeholder=\"Enter a user's email address\"]"), Ui.Patience);
        app.Find("input[placeholder=\"Enter a user's email address\"]").Input(customer.Email);
        app.Click("Search");

        // The search has worked once SupportState's selected user carries the customer's id.
        app.WaitForAssertion(() => Assert.Equal(customer.UserId, program.State<SupportState>().SelectedUser?.Id), Ui.Patience);
        app.WaitForText("User Actions");

        await ChangeAsync(program, customer, UserStateAction.Lock);
        Assert.NotNull((await users.GetUserByEmailAsync(customer.Email)).LockoutEnd);
        // A new client with no session posts the login form; the refusal is read from the response
        // body.
        var refused = await backend.CreateClient().PostAsync("/bff/login", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["email"] = customer.Email, ["accountType"] = "individual",
        }));
        Assert.Contains("is locked until", await refused.Content.ReadAsStringAsync());
        await ChangeAsync(program, customer, UserStateAction.Unlock);
        Assert.Null((await users.GetUserByEmailAsync(customer.Email)).LockoutEnd);
        // Signing the customer in again ends the test on an account the lock no longer refuses.
        await backend.SignInAsync("individual", customer.Email);
    }

    private static async Task ChangeAsync(ProgramContext program, SignedInUser customer, UserStateAction action)
    {
        // TrySetResult and TrySetException complete the task once, with the success message or
        // with the failure message as an exception; a second callback is ignored.
        var done = new TaskCompletionSource<string>();
        program.Dispatcher.Dispatch(new ChangeUserStateActionRequest
        {
            Action = action,
            UserId = customer.UserId.ToString(),
            Email = customer.Email,
            OnSuccess = message => done.TrySetResult(message),
            OnFail = message => done.TrySetException(new InvalidOperationException(message)),
        });
        // WaitAsync bounds the wait by Ui.Patience and throws TimeoutException if neither callback
        // runs.
        await done.Task.WaitAsync(Ui.Patience);
    }
}

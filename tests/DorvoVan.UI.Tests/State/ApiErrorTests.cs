/*
 * Covers both ways a failed API call ends in the state layer. A load for another user's individual
 * is refused with 403. For that call, the recording error handler must see exactly one non-silent
 * call, and the state must return to Loaded with its asset ids unchanged. A save with an invalid
 * email must instead complete its Result with false and leave no invitation entry behind.
 */
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReportAssets;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Features.User.Core.Actions.LoadUser;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Invitations.Actions.SaveInvitation;
using DorvoVan.UI.State.Features.User.Invitations.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.Tests.Support;
using Xunit;
using static DorvoVan.UI.Tests.State.StateHarness;

namespace DorvoVan.UI.Tests.State;

/// <summary>Effects hand a failed API call to IApiRequestErrorHandler or to their OnError hook and end the state's loading with their failed action.</summary>
public class ApiErrorTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task A_refused_call_goes_to_the_error_handler_and_the_failed_action_ends_loading()
    {
        await using var store = await StartAsync(backend);
        // A second, separately signed-in user supplies an individual id that the store's own
        // session is refused access to.
        var stranger = await backend.SignInAsync();
        // Kept so the end of the test can show the failed action left AssetIds as they were.
        var before = store.State<AssetBalanceReportState>();

        store.Dispatcher.Dispatch(new LoadBalanceReportAssetsActionRequest(stranger.IndividualId!.Value));

        // Polls because effects run off the test thread; Errors.Calls hands back a copy taken
        // under a lock.
        await Until(() => store.Errors.Calls.Count > 0, "the error handler");
        var (exception, silent) = Assert.Single(store.Errors.Calls);
        Assert.Equal(403, exception.StatusCode);
        Assert.False(silent);
        await Until(() => store.State<AssetBalanceReportState>().LoadingValue == LoadingValue.Loaded, "the failed action");
        Assert.Equal(before.AssetIds, store.State<AssetBalanceReportState>().AssetIds);
    }

    [Fact]
    public async Task A_refused_call_an_effect_leaves_to_its_error_hook_fails_its_result_and_undoes_the_optimistic_entry()
    {
        await using var store = await StartAsync(backend);
        store.Dispatcher.Dispatch(new LoadUserRequestAction());
        // Claims?.Count > 0 is false while Claims is null, so the wait covers both an unloaded and
        // an empty user.
        await Until(() => store.State<UserState>().Claims?.Count > 0, "the signed-in user");

        var invite = new SaveInvitationActionRequest
        {
            Id = Guid.NewGuid(), SenderId = store.User.UserId.ToString(), SenderName = "Ada",
            RecipientName = "Grace", RecipientEmail = "not-an-email"
        };
        store.Dispatcher.Dispatch(invite);

        // WaitAsync fails the test after Ui.Patience if the hook never completes the result.
        Assert.False(await invite.Result.Task.WaitAsync(Ui.Patience));
        Assert.False(store.State<InvitationsState>().Invitations.ContainsKey(invite.Id));
    }
}

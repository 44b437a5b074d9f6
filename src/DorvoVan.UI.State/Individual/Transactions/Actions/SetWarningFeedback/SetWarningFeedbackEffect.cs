/*
 * Reports a helpful or not-helpful vote on a warning to analytics. The event carries the warning
 * type as its name, the asset and the user id resolved from the current claims. It dispatches
 * nothing and completes synchronously.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Events;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.SetWarningFeedback;

public class SetWarningFeedbackEffect : Effect<SetWarningFeedbackAction>
{
    private readonly IState<UserState> _userState;
    private readonly IAnalytics _analytics;
    private readonly IUserIdentityResolver _userIdentityResolver;

    public SetWarningFeedbackEffect(IState<UserState> userState, IAnalytics analytics, IUserIdentityResolver userIdentityResolver)
    {
        _userState = userState;
        _analytics = analytics;
        _userIdentityResolver = userIdentityResolver;
    }

    public override Task HandleAsync(SetWarningFeedbackAction action, IDispatcher dispatcher)
    {
        var warningFeedbackEvent = new WarningFeedbackEvent
        {
            Name = action.WarningType,
            AssetId = action.AssetId,
            UserId = _userIdentityResolver.GetUserId(_userState.Value.Claims),
            IsHelpful = action.Feedback
        };

        // Only the warning type goes to analytics; the per-warning id is kept in state by the
        // matching reducer.
        _analytics.Track(warningFeedbackEvent);

        return Task.CompletedTask;
    }
}

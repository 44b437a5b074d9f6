/*
 * Lets the loading infrastructure load AgentState only after UserState. CheckDependencies reports
 * whether the user state is Loaded, and Subscribe registers a callback for user-state changes.
 * CreateLoadStateAction builds the load request from the user's current claim list.
 */
using DorvoVan.UI.State.Features.Agent.Core.Actions.LoadAgent;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Agent.Core.Store;

public class AgentStateDependencyHandler : IStateDependencyHandler<AgentState>
{
    private readonly IStateLoader<UserState> _userState;

    public AgentStateDependencyHandler(IStateLoader<UserState> userState)
    {
        _userState = userState;
    }

    public object CreateLoadStateAction()
        => new LoadAgentRequestAction(_userState.Value.ClaimList);

    public bool CheckDependencies()
        => _userState.LoadingState == LoadingValue.Loaded;

    /// <summary>
    /// The single subscription is wrapped in a group, so the caller disposes one handle.
    /// </summary>
    public IDisposable Subscribe(Action callback)
        => new DisposableGroup(new List<IDisposable>
        {
            _userState.Subscribe(callback)
        });
}

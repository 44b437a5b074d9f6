/*
 * Tells the loading infrastructure how to load UserState: build a LoadUserRequestAction, report
 * dependencies as always satisfied, and subscribe to nothing.
 */
using System.Collections.Generic;
using DorvoVan.UI.State.Features.User.Core.Actions.LoadUser;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.User.Core.Store
{
    public class UserStateDependencyHandler : IStateDependencyHandler<UserState>
    {
        public object CreateLoadStateAction() => new LoadUserRequestAction();

        public bool CheckDependencies() => true;

        /// <summary>
        /// The callback is never stored or called; the returned group holds no disposables.
        /// </summary>
        public IDisposable Subscribe(Action callback) => new DisposableGroup(new List<IDisposable>());
    }
}

/*
 * Registers the Fluxor feature named "User", with UserState.Empty as its initial state.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Core.Store
{
    public class UserFeature : Feature<UserState>
    {
        public override string GetName() => "User";
        protected override UserState GetInitialState() => UserState.Empty;
    }
}

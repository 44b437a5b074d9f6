/*
 * Marks user settings Loading as soon as an SSO edit is requested, before the effect runs, and the
 * success or failed reducer later sets Loaded.
 */
using System.Diagnostics.CodeAnalysis;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Core.Actions.EditRequireSso;

[ExcludeFromCodeCoverage]
public class EditRequireSsoRequestReducer : Reducer<UserState, EditRequireSsoRequestAction>
{
    public override UserState Reduce(UserState state, EditRequireSsoRequestAction action) =>
        state with { UserSettingsLoadingValue = LoadingValue.Loading };
}

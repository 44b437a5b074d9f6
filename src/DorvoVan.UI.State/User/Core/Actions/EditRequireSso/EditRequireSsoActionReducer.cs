/*
 * Ends a successful SSO edit by marking user settings Loaded and storing the action's Enable flag
 * as PasswordEnabled, which the effect has already inverted.
 */
using System.Diagnostics.CodeAnalysis;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Core.Actions.EditRequireSso;

[ExcludeFromCodeCoverage]
public class EditRequireSsoActionReducer : Reducer<UserState, EditRequireSsoAction>
{
    public override UserState Reduce(UserState state, EditRequireSsoAction action) =>
        state with
        {
            UserSettingsLoadingValue = LoadingValue.Loaded,
            PasswordEnabled = action.Enable
        };
}

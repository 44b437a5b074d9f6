/*
 * Ends loading after a skipped or failed SSO edit and leaves PasswordEnabled and all other user
 * state unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Core.Actions.EditRequireSso;

[ExcludeFromCodeCoverage]
public class EditRequireSsoFailedReducer : Reducer<UserState, EditRequireSsoFailedAction>
{
    public override UserState Reduce(UserState state, EditRequireSsoFailedAction action) =>
        state with { UserSettingsLoadingValue = LoadingValue.Loaded };
}

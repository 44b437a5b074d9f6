/*
 * Marker action that starts a user load; LoadUserRequestReducer sets Loading.
 */
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;

namespace DorvoVan.UI.State.Features.User.Core.Actions.LoadUser;

public record LoadUserRequestAction : ILoadAction<UserState>;

/*
 * Action carrying the claim list that LoadUserReducer stores into UserState.
 */
using System.Collections.Generic;
using System.Security.Claims;

namespace DorvoVan.UI.State.Features.User.Core.Actions.LoadUser;

public record LoadUserAction
{
    required public List<Claim> Claims { get; init; }
}

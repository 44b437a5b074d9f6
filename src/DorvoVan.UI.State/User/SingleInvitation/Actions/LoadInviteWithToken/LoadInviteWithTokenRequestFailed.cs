/*
 * Action marking the invitation lookup as finished without a result.
 */
namespace DorvoVan.UI.State.Features.User.SingleInvitation.Actions.LoadInviteWithToken;

public record LoadInviteWithTokenRequestFailed;

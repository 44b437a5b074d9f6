/*
 * Starts account deletion; the user id and the success and fail callbacks come from SupportAction.
 */
using DorvoVan.UI.State.Features.Support.Core.Models;
namespace DorvoVan.UI.State.Features.Support.Core.Actions.DeleteUser;

public record DeleteUserActionRequest : SupportAction { }

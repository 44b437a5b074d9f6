/*
 * Empty action dispatched when a user lookup by email fails or has no address.
 */
using System.Diagnostics.CodeAnalysis;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.SelectUser;

[ExcludeFromCodeCoverage]
public record SelectUserActionRequestFailed
{
}

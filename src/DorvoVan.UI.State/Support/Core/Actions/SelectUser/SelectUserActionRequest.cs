/*
 * Action asking to look up a user by email; a null address fails at once.
 */
using System.Diagnostics.CodeAnalysis;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.SelectUser;

[ExcludeFromCodeCoverage]
public record SelectUserActionRequest
{
    #region Properties

    public string? EmailAddress { get; init; }

    #endregion
}

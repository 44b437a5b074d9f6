/*
 * Action carrying the user that was found, which the reducer stores as the selected user.
 */
using DorvoVan.UI.State.Features.Support.Core.Models;
using System.Diagnostics.CodeAnalysis;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.SelectUser;

[ExcludeFromCodeCoverage]
public record SelectUserAction
{
    #region Properties

    public SelectedUser SelectedUser { get; init; }

    #endregion
}

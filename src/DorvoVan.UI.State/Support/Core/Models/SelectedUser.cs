/*
 * Mutable record for the user selected in the support feature. Its display helpers are derived
 * from the stored names and the user type.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Support.Core.Enums;
using DorvoVan.UI.State.Features.User.Core.Models;

namespace DorvoVan.UI.State.Features.Support.Core.Models;

public record SelectedUser
{
    public Guid Id { get; set; }
    public UserType UserType { get; set; }
    public string UserTypeId { get; set; } = string.Empty;
    public string Email { get; set; } = string.Empty;
    public string FirstName { get; set; } = string.Empty;
    public string LastName { get; set; } = string.Empty;
    public DateTimeOffset? Created { get; set; }
    public bool LockoutEnabled { get; set; }
    public DateTimeOffset? LockoutEnd { get; set; }
    public bool EmailVerified { get; set; }
    public bool PasswordEnabled { get; set; }
    public bool HasPassword { get; set; }
    public ImmutableList<AuthenticationMethod> AuthenticationMethods { get; set; } = ImmutableList<AuthenticationMethod>.Empty;

    /// <summary>
    /// Trimming removes the stray space when one name is missing. For example, "" and "Lee" give
    /// "Lee", and two empty names give "".
    /// </summary>
    public string FullName => (FirstName + " " + LastName).Trim();
    /// <summary>
    /// Individual users get the label "Individual Id", and every other type gets "Type Id".
    /// </summary>
    public string UserTypeIdName => UserType == UserType.Individual ? "Individual Id" : "Type Id";
}

using DorvoVan.UI.State.Features.Support.Core.Models;
using DorvoVan.UI.State.Features.Support.Core.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Components;

/// <summary>
/// Read-only details of the user selected on the support dashboard; renders nothing until a user is
/// selected.
/// </summary>
public partial class UserManagementStats : Fluxor.Blazor.Web.Components.FluxorComponent
{
    [Inject]
    public IState<SupportState> SupportState { get; set; } = null!;

    private SelectedUser? SelectedUser => SupportState.Value.SelectedUser;

    private IEnumerable<(string Label, string Value)> Stats
    {
        get
        {
            // Only enumerate while SelectedUser is set. The ! suppresses the null warning, but a
            // null user still fails on the first read.
            var user = SelectedUser!;
            yield return ("Name", string.IsNullOrEmpty(user.FullName) ? "-" : user.FullName);
            yield return ("Email", user.Email);
            yield return ("User Id", user.Id.ToString());
            yield return ("User Type", user.UserType.ToString());
            // The label comes from the user record, so it varies with the user type.
            yield return (user.UserTypeIdName, string.IsNullOrEmpty(user.UserTypeId) ? "-" : user.UserTypeId);
            yield return ("Created", user.Created?.ToString("yyyy-MM-dd HH:mm") ?? "-");
            yield return ("Email Verified", user.EmailVerified ? "Yes" : "No");
            // Only a lockout end in the future counts; a past or null end shows "No".
            yield return ("Locked", user.LockoutEnd > DateTimeOffset.UtcNow ? $"Until {user.LockoutEnd:yyyy-MM-dd HH:mm}" : "No");
            yield return ("Password", user.HasPassword ? (user.PasswordEnabled ? "Set" : "Set, disabled") : "None");
            yield return ("Sign-in Methods", user.AuthenticationMethods.IsEmpty
                ? "-"
                : string.Join(", ", user.AuthenticationMethods.Select(method => method.Provider)));
        }
    }
}

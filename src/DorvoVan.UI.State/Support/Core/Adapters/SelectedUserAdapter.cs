/*
 * Converts user records from the user service into the support feature's SelectedUser model. It
 * flattens the password login status into two flags and maps each external authentication method
 * through the injected method adapter. Conversion works in one direction only, so turning a
 * SelectedUser back into a service record throws NotSupportedException.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Support.Core.Models;
using DorvoVan.UI.State.Features.User.Core.Models;
using AuthenticationMethod = DorvoVan.UI.State.Features.User.Core.Models.AuthenticationMethod;

namespace DorvoVan.UI.State.Features.Support.Core.Adapters;

public class SelectedUserAdapter : IAdapter<SelectedUser, ApplicationUserDto>
{
    private readonly IAdapter<AuthenticationMethod, DorvoVan.UI.API.Clients.UserService.AuthenticationMethod>
        _methodAdapter;

    public SelectedUserAdapter(
        IAdapter<AuthenticationMethod, DorvoVan.UI.API.Clients.UserService.AuthenticationMethod> methodAdapter)
    {
        _methodAdapter = methodAdapter;
    }

    public SelectedUser ToLocal(ApplicationUserDto remote)
    {
        // The external methods are copied into a new immutable list, so the result does not share
        // a mutable collection with the service record.
        return new SelectedUser
        {
            Id = new Guid(remote.Id),
            UserTypeId = remote.UserTypeId.ToString(),
            UserType = GetUserType(remote.UserType),
            Email = remote.Email,
            FirstName = remote.FirstName,
            LastName = remote.LastName,
            Created = remote.Created,
            LockoutEnabled = remote.LockoutEnabled,
            LockoutEnd = remote.LockoutEnd,
            EmailVerified = remote.EmailConfirmed,
            HasPassword = remote.UserAuthenticationMethods.PasswordLoginStatus.HasPassword,
            PasswordEnabled = remote.UserAuthenticationMethods.PasswordLoginStatus.Enabled,
            AuthenticationMethods = remote.UserAuthenticationMethods.ExternalAuthenticationMethods
                .Select(m => _methodAdapter.ToLocal(m)).ToImmutableList()
        };
    }

    private Enums.UserType GetUserType(string userType)
    {
        // Matching is exact and case-sensitive. Any other value, such as "Admin" or an empty
        // string, falls back to Individual.
        return userType switch
        {
            "admin" => Enums.UserType.Admin,
            "support" => Enums.UserType.Support,
            "agent" => Enums.UserType.Agent,
            "individual" => Enums.UserType.Individual,
            _ => Enums.UserType.Individual
        };
    }

    /// <summary>
    /// Throws NotSupportedException on every call, so callers can only read users through ToLocal.
    /// </summary>
    public ApplicationUserDto ToRemote(SelectedUser local)
    {
        throw new NotSupportedException();
    }
}

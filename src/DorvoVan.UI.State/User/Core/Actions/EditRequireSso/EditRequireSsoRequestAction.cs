/*
 * Request to change required SSO, carrying the password pair and the wanted setting.
 */
using System.Diagnostics.CodeAnalysis;

namespace DorvoVan.UI.State.Features.User.Core.Actions.EditRequireSso;

[ExcludeFromCodeCoverage]
public record EditRequireSsoRequestAction
{
    /// <summary>
    /// With empty defaults, an initializer that omits Password makes the effect skip the call.
    /// </summary>
    public EditRequireSsoRequestAction()
    {
        Password = string.Empty;
        ConfirmPassword = string.Empty;
    }
    
    public string Password { get; init; }
    public string ConfirmPassword { get; init; }
    public bool Enable { get; init; }
}

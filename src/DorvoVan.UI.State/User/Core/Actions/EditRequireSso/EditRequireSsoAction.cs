/*
 * Carries the new PasswordEnabled value for the reducer, not the requested SSO setting.
 */
using System.Diagnostics.CodeAnalysis;

namespace DorvoVan.UI.State.Features.User.Core.Actions.EditRequireSso;

[ExcludeFromCodeCoverage]
public record EditRequireSsoAction
{
    public bool Enable { get; init; }
}

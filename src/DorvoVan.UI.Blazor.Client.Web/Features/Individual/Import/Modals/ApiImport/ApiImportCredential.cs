/*
 * Holds one credential the user types for an API import, paired with its schema token, and checks
 * that a value was entered.
 */
using DorvoVan.UI.State.Features.Global.Assets.Models;
using FluentValidation;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.ApiImport;

public class ApiImportCredential
{
    public CredentialSchemaToken CredentialSchemaToken { get; set; }
    public string CredentialValueInput { get; set; } = string.Empty;
}

public class ApiImportCredentialValidator : AbstractValidator<ApiImportCredential>
{
    public ApiImportCredentialValidator()
    {
        // NotEmpty also rejects whitespace-only input, so the default empty string fails until the
        // field is filled, and the message names the field by the token's display name.
        RuleFor(x => x.CredentialValueInput)
            .NotEmpty()
            .WithMessage(x => $"{x.CredentialSchemaToken.DisplayName} is required.");
    }
}

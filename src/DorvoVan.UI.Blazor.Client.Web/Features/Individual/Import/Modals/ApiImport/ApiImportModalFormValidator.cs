/*
 * Validates the API import form by applying the credential validator to every entry in its
 * Credentials list.
 */
using FluentValidation;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.ApiImport;

public class ApiImportModalFormValidator : AbstractValidator<ApiImportModalForm>
{
    public ApiImportModalFormValidator()
    {
        try
        {
            RuleForEach(x => x.Credentials)
                .SetValidator(new ApiImportCredentialValidator());
        }
        catch (InvalidOperationException)
        {
        }
    }
}

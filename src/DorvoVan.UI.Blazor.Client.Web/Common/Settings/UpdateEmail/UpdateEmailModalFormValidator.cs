/*
 * FluentValidation rules for the email form, active only after a submit has begun so an untouched
 * or partly typed address is not flagged early.
 */
using FluentValidation;
using FluentValidation.Validators;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Settings.UpdateEmail;

public class UpdateEmailModalFormValidator : AbstractValidator<UpdateEmailModalFormModel>
{
    public UpdateEmailModalFormValidator()
    {
        // The email must be non-empty and match the .NET 4.x email regex; the custom message
        // replaces only the format error.
        RuleFor(o => o.Email)
            .NotEmpty()
            .EmailAddress(EmailValidationMode.Net4xRegex)
            .WithMessage("Email provided is not a proper email address")
            .When(o => o.SubmitInProgress);
    }
}

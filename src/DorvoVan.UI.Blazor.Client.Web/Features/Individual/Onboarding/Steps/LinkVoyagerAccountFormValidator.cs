/*
 * Validates the Voyager link form. Last4 must be non-empty, pass BeAValidDecimal and stay at most
 * four characters long, and ZipCode must be non-empty and pass BeAValidDecimal.
 */
using FluentValidation;
using DorvoVan.UI.Blazor.Components.Base;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Steps;

public class LinkVoyagerAccountFormValidator : CLValidatorBase<LinkVoyagerAccountFormModel>
{
    public LinkVoyagerAccountFormValidator()
    {
        RuleFor(o => o.Last4).NotEmpty().WithMessage("Last 4 phone digits are required.");
        RuleFor(o => o.Last4).Must(BeAValidDecimal).WithMessage("Last 4 phone digits must be a valid number.");
        RuleFor(o => o.Last4).MaximumLength(4).WithMessage("Enter only 4 digits.");
        // Exactly four digits is enforced only while SubmitInProgress is true, so a partial entry
        // such as "12" is not rejected for length while the user is still typing.
        RuleFor(o => o.Last4).Length(4).WithMessage("Exactly 4 phone digits are required.").When(o => o.SubmitInProgress);

        RuleFor(o => o.ZipCode).NotEmpty().WithMessage("ZIP Code is required.");
        RuleFor(o => o.ZipCode).Must(BeAValidDecimal).WithMessage("ZIP Code must be a valid number.");
    }
}

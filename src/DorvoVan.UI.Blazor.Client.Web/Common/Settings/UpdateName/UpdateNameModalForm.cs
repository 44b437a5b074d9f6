/*
 * Holds the first and last name edited in the name modal, with NotEmpty rules for both; the copy
 * constructor lets UpdateNameResult take over the values.
 */
using FluentValidation;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Settings.UpdateName;

public class UpdateNameModalForm
{
    public UpdateNameModalForm()
    {
        FirstName = string.Empty;
        LastName = string.Empty;
    }
    
    public UpdateNameModalForm(string firstName, string lastName)
    {
        FirstName = firstName;
        LastName = lastName;
    }
    
    public UpdateNameModalForm(UpdateNameModalForm formData)
    {
        FirstName = formData.FirstName;
        LastName = formData.LastName;
    }
    
    public string FirstName { get; set; }
    public string LastName { get; set; }
}

public class UpdateNameModalFormValidator : AbstractValidator<UpdateNameModalForm>
{
    public UpdateNameModalFormValidator()
    {
        // NotEmpty fails on null, empty and whitespace-only strings.
        RuleFor(o => o.FirstName).NotEmpty();
        RuleFor(o => o.LastName).NotEmpty();
    }
}

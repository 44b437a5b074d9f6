/*
 * Record holding a tax professional's id, email, first name and last name.
 */
namespace DorvoVan.UI.State.Features.Individual.Core.Models;

public record TaxProfessional
{
    public Guid Id { get; init; }

    public string Email { get; init; }

    public string FirstName { get; init; }

    public string LastName { get; init; }
}

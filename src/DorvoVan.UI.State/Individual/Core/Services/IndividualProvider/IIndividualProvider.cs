/*
 * Asynchronously yields an individual id as a Guid.
 */
namespace DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;

public interface IIndividualProvider
{
    Task<Guid> GetIndividualId();
}

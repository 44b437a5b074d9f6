/*
 * Pairs an account id with an import history id, both defaulting to Guid.Empty.
 */
namespace DorvoVan.UI.State.Features.Individual.Import.Core.Models
{
    public record ImportHistoryOperation
    {
        public Guid AccountId { get; init; } = Guid.Empty;
        public Guid ImportHistoryId { get; init; } = Guid.Empty;
    }
}

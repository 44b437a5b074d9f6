/*
 * Records one import group by id, starting incomplete, with its start date set to the creation
 * time and no end date.
 */
namespace DorvoVan.UI.State.Features.Individual.Import.Core.Models
{
    public record ImportGroup(Guid Id)
    {
        public bool Completed { get; init; } = false;
        public DateTimeOffset StartDate { get; init; } = DateTimeOffset.Now;
        public DateTimeOffset? EndDate { get; init; } = null;
    }
}

/*
 * Pairs one platform account id with a set of import detail ids.
 */
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record DuplicateImport
{
    public Guid PlatformAccountId { get; set; }
    public ImmutableHashSet<Guid> ImportDetailIds { get; set; } = ImmutableHashSet<Guid>.Empty;
}

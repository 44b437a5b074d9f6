/*
 * Carries the import history loaded for one account, held in a sorted set.
 */
using Models = DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using System;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportHistory
{
    public record LoadImportHistoryAction
    {
        /// <summary>
        /// Defaults to an empty set, so it is never null when not set.
        /// </summary>
        public ImmutableSortedSet<Models.ImportHistory> ImportHistory { get; init; }
            = ImmutableSortedSet<Models.ImportHistory>.Empty;

        public Guid AccountId { get; init; }
    }
}

/*
 * Holds one past import for an account, with its counts, transaction count and loading value, and
 * gives lists of these a newest-first order with ties broken by name.
 */
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Structs;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Models
{
    public record ImportHistory : ILoadable, IComparable<ImportHistory>
    {
        public Guid Id { get; init; }
        public Guid AccountId { get; init; }
        public ImportMethodType? ImportMethodType { get; init; }
        public string Name { get; init; }
        public DateTimeOffset Date { get; init; }
        public Counts Counts { get; init; }
        public int TransactionCount { get; init; }
        public LoadingValue LoadingValue { get; init; }

        /// <summary>
        /// Compares other.Date to this Date, which reverses the usual order: an entry dated the 2nd
        /// returns -1 against one dated the 1st, so sorting puts it first.
        /// </summary>
        public int CompareTo(ImportHistory? other)
        {
            if (other is null)
            {
                // A null entry counts as smaller, so it sorts ahead of real entries.
                return 1;
            }

            if (other.Date == Date)
            {
                // Entries with the same date fall back to an ascending, culture-sensitive
                // comparison of their names.
                return Name.CompareTo(other.Name);
            }
            return other.Date.CompareTo(Date);
        }
    }

}

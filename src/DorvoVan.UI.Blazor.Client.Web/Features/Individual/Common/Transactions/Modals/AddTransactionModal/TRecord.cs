/*
 * Editable form record whose Amount stays as culture-formatted text and whose tag set drives
 * validation and the tags the adapter sends.
 */
using System.Collections.Generic;

using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal
{
    public record TRecord
    {
        public string Asset { get; set; }
        public string Amount { get; set; } = string.Empty;
        public string TotalRecordValue { get; set; }
        /// <summary>
        /// Defaults to an empty set so HasTag works on a parameterless record; the second
        /// constructor replaces it with the given set.
        /// </summary>
        public IReadOnlySet<Tag> Tags { get; init; } = new HashSet<Tag>();
        public TRecordType RecordType { get; init; }
        public IDictionary<string, string> Metadata { get; init; } = new Dictionary<string, string>();

        public TRecord()
        {
        }

        public TRecord( TRecordType recordType, IReadOnlySet<Tag> tags )
        {
            RecordType = recordType;
            Tags       = tags;
        }

        public bool HasTag( Tag tag )
            => Tags.Contains( tag );
    }
}

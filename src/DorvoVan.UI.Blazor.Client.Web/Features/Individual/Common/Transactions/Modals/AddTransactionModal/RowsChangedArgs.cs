/*
 * Carries changed rows, a validate flag and the rows' record type.
 */
using System.Collections.Generic;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal
{
    public record RowsChangedArgs(List<TRecord> Rows, bool Validate, TRecordType RowsType);
}

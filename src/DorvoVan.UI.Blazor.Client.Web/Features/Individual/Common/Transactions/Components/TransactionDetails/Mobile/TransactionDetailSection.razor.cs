/*
 * Supplies a mobile transaction detail section's header: both the icon and its colour come from
 * the section's first record, through the record base's static helpers.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionDetails.Base;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionDetails.Mobile;

public partial class TransactionDetailSection : TransactionDetailsSectionBase
{
    private const string TitleWrapperClass = "flex space-x-1.5 items-center py-2.5 px-4";
    private const string RecordsWrapperClass = "flex flex-col w-full";

    /// <summary>
    /// Null when Records is empty, and that null is passed to both helpers as is.
    /// </summary>
    private TransactionRecord? Record => Records.FirstOrDefault();

    /// <summary>
    /// Both getters run again on each access, so they follow any change to Records.
    /// </summary>
    private IconType? RecordTypeIcon => TransactionDetailRecordsBase.GetRecordTagIcon(Record);

    private string RecordTypeIconColor => TransactionDetailRecordsBase.GetRecordTagIconColor(Record);
}

/*
 * Holds the mobile layout's settings for one transaction detail record: it inherits record
 * behaviour from the shared base and adds styling constants and an ancestor-supplied record.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionDetails.Base;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionDetails.Mobile;

public partial class TransactionDetailRecord : TransactionDetailRecordsBase
{
    private const string LabelClass = "text-gray-900";
    private const string ValueClass = "flex items-center ml-auto";

    /// <summary>
    /// Binds by the cascade name "LastRecord", not just by type, so other cascaded
    /// TransactionRecord values are ignored; it stays null if no ancestor supplies one.
    /// </summary>
    [CascadingParameter(Name = "LastRecord")] public TransactionRecord? LastRecord { get; set; }
}

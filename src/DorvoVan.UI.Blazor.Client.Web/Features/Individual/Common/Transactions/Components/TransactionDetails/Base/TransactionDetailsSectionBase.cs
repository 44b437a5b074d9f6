/*
 * Holds a section's optional title and its records. Records defaults to an empty list, so a
 * section given no records enumerates nothing instead of hitting null.
 */
using System.Collections.Generic;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionDetails.Base;

public abstract class TransactionDetailsSectionBase : ComponentBase
{
    [Parameter]
    public string? Title { get; set; }

    [Parameter]
    public IEnumerable<TransactionRecord> Records { get; set; } = new List<TransactionRecord>();
}

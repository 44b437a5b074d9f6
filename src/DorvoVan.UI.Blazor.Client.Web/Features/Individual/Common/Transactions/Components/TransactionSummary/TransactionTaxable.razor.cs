/*
 * Shows whether the cascaded transaction is taxable, reading the computed flag from the Fluxor
 * details state and a manual override from the transaction's metadata; the tooltip is enabled only
 * when that override parses.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionSummary;

public partial class TransactionTaxable : StatefulComponent
{
    [Inject] public required IState<TransactionDetailsState> TransactionDetailsState { get; set; }

    [CascadingParameter(Name = "Transaction")] public required Transaction Transaction { get; set; }

    [Parameter] public string? Class { get; set; }

    /// <summary>
    /// Only a parseable value counts: "true" or "False" gives a bool, while a missing key or text
    /// such as "yes" gives null.
    /// </summary>
    private bool? TaxableOverriden => Transaction.Metadata.TryGetValue("is_forced_taxable", out string? taxableOverriden) && bool.TryParse(taxableOverriden, out bool overridden) ? overridden : null;

    private bool? Taxable => TransactionDetailsState.Value.Taxable.ContainsKey(Transaction.Id) ? TransactionDetailsState.Value.Taxable[Transaction.Id].Taxable : null;

    private bool TooltipDisabled => !TaxableOverriden.HasValue;

    private const string TooltipContent = "The taxability was overridden manually";
}

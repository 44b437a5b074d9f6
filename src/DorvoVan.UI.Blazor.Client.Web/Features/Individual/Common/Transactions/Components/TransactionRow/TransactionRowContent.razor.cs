/*
 * Lays out the body of a transaction row: an optional summary followed by the details. Both
 * children take no parameters here, so they read their data from values cascaded by the row.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;


using TransactionDetails = TransactionDetails.TransactionDetails;
using TransactionSummary = TransactionSummary.TransactionSummary;

public class TransactionRowContent : ComponentBase
{
    [CascadingParameter(Name = "Transaction")]
    public required global::DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction Transaction { get; set; }

    /// <summary>
    /// Manual positions get no summary; every other classification shows one.
    /// </summary>
    public bool ShowTransactionSummary => Transaction.Classification != TransactionModel.Classifications.ManualPosition;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (ShowTransactionSummary)
        {
            builder.OpenComponent<TransactionSummary>(0);
            builder.CloseComponent();
        }

        // The details are rendered for every classification, including manual positions.
        builder.OpenComponent<TransactionDetails>(1);
        builder.CloseComponent();
    }
}

/*
 * Lists, for each record of the transaction, how much of the fees in the capital-gains breakdown
 * was applied to that record's proceeds and how much to its basis. Applied fees are looked up by
 * the record's InitialIndex, filtered by AppliedFeeDestination, and summed per destination, which
 * gives at most two rows per record under a single header. The rows are gated on
 * CapitalGainsBreakdownLoaded by the same ContentLoader wrapper the other breakdown components
 * use. Unlike them, this component renders no total row.
 */
using System.Linq;
using DorvoVan.Numerics;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.Blazor.Components.Common.ContentLoading;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionBreakdown;

public class FeeBreakdown : BreakdownBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", CompactWrapperClass);
        builder.OpenComponent<ContentLoader>(2);
        builder.AddComponentParameter(3, "LoadedExpression", CapitalGainsBreakdownLoaded);
        builder.AddComponentParameter(4, "LoaderType", LoaderType);
        builder.AddComponentParameter(5, "LoaderClass", LoaderClass);
        builder.AddComponentParameter(6, "LoadedContent", (RenderFragment)BuildBreakdownRows);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void BuildBreakdownRows(RenderTreeBuilder builder)
    {
        builder.OpenComponent<BreakdownRecord>(7);
        builder.AddComponentParameter(8, "Label", "Fee Breakdown:");
        builder.AddComponentParameter(9, "WrapperClass", HighlightedCompactLineItemClass);
        builder.CloseComponent();

        // Records are walked in Transaction.Records order, so rows appear in that order. A record
        // with no applied-fee entry produces no rows.
        foreach (var record in Transaction.Records)
        {
            var recordAssetSymbol = GetAsset(record.Asset);
            var formattedAmount = GetFormattedRecordAmount(record);
            var formattedAssetSymbol = GetFormattedAsset(record, recordAssetSymbol, true);

            // The "is true" pattern treats a null breakdown, a null AppliedFeeValues map and a
            // missing key the same way: as no entry, so the record is skipped.
            if (CapitalGainsBreakdown?.AppliedFeeValues?.TryGetValue(record.InitialIndex, out var appliedFees) is true)
            {
                var proceedsApplicableFees = appliedFees.Where(o => o.Destination == AppliedFeeDestination.Proceeds).ToList();
                // A row is added only when at least one proceeds fee exists. A non-empty list
                // whose fees sum to zero still shows, but an empty list does not. Example:
                // proceeds fees of 2 and 3 render as 5 applied to the record's proceeds.
                if (proceedsApplicableFees.Any())
                {
                    var applicableFeeValue = proceedsApplicableFees.Sum(o => o.Value);
                    builder.OpenComponent<BreakdownRecord>(10);
                    builder.AddComponentParameter(11, "Label", $"{GetFormattedValue((BigDecimal)applicableFeeValue)} applied to {formattedAmount} {formattedAssetSymbol} proceeds");
                    builder.AddComponentParameter(12, "WrapperClass", CompactLineItemClass);
                    builder.CloseComponent();
                }

                // Fees whose destination is neither Proceeds nor Basis pass neither filter and are
                // not shown.
                var basisApplicableFees = appliedFees.Where(o => o.Destination == AppliedFeeDestination.Basis).ToList();
                if (basisApplicableFees.Any())
                {
                    var applicableFeeValue = basisApplicableFees.Sum(o => o.Value);
                    builder.OpenComponent<BreakdownRecord>(13);
                    builder.AddComponentParameter(14, "Label", $"{GetFormattedValue((BigDecimal)applicableFeeValue)} applied to {formattedAmount} {formattedAssetSymbol} basis");
                    builder.AddComponentParameter(15, "WrapperClass", CompactLineItemClass);
                    builder.CloseComponent();
                }
            }
        }
    }
}

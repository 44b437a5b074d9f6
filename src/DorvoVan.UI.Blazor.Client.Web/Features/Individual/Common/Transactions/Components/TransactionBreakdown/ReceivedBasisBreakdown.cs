/*
 * Shows the basis received for the single asset given by the Record parameter: a header naming
 * that asset, then Gross Basis, Fee applied and Net Basis rows. Entries of the breakdown's
 * ReceivedBasisValues are kept only when their AssetId matches the record's asset, and their
 * values are summed. For each kept key, the basis-destination fees stored under the same key in
 * AppliedFeeValues are summed as well. Both sums are built in one pass before any value row is
 * emitted, because the first value row needs both totals.
 */
using System.Collections.Immutable;
using System.Linq;
using DorvoVan.Numerics;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.Blazor.Components.Common.ContentLoading;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using AssetValue = DorvoVan.UI.State.Features.Individual.Transactions.Models.AssetValue;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionBreakdown;

public class ReceivedBasisBreakdown : BreakdownBase
{
    /// <summary>
    /// Selects the asset whose received basis is summed. Its Asset is compared with each entry's
    /// AssetId.
    /// </summary>
    [Parameter]
    public TransactionRecord Record { get; set; }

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
        builder.AddComponentParameter(8, "Label", $"Received Basis Breakdown - {GetFormattedAsset(Record, GetAsset(Record?.Asset), true)}:");
        builder.AddComponentParameter(9, "WrapperClass", HighlightedCompactLineItemClass);
        builder.CloseComponent();

        // A null breakdown yields an empty map, so all three value rows show 0.
        var receivedBasisValues = CapitalGainsBreakdown?.ReceivedBasisValues ?? ImmutableDictionary<string, AssetValue>.Empty;

        var cachedApplicableFeeValue = 0.0;
        var cachedApplicableTransactionValue = 0.0;

        // The dictionary key, not the entry's AssetId, links an entry to its applied fees. The
        // AssetId only decides whether the entry belongs to this record's asset.
        foreach (var (assetId, assetValue) in receivedBasisValues)
        {
            if (assetValue.AssetId != Record?.Asset)
            {
                continue;
            }

            cachedApplicableTransactionValue += assetValue.Value;

            // Only Basis-destination fees under the entry's key are added. Proceeds fees stored
            // under the same key are left out of this total.
            if (CapitalGainsBreakdown is not null && CapitalGainsBreakdown.AppliedFeeValues.TryGetValue(assetId, out var appliedFees))
            {
                cachedApplicableFeeValue += appliedFees.Where(o => o.Destination == AppliedFeeDestination.Basis)
                    .Sum(o => o.Value);
            }
        }

        // Example: kept entries of 100 and 50 with basis fees of 4 give 146 here. The rows below
        // then read Gross Basis 146, Fee applied 4 and Net Basis 150.
        var basis = cachedApplicableTransactionValue - cachedApplicableFeeValue;

        builder.OpenComponent<BreakdownRecord>(10);
        builder.AddComponentParameter(11, "Label", "Gross Basis:");
        builder.AddComponentParameter(12, "Value", GetFormattedValue((BigDecimal)basis));
        builder.AddComponentParameter(13, "WrapperClass", CompactLineItemClass);
        builder.CloseComponent();

        builder.OpenComponent<BreakdownRecord>(15);
        builder.AddComponentParameter(16, "Label", "Fee applied:");
        builder.AddComponentParameter(17, "Value", GetFormattedValue((BigDecimal)cachedApplicableFeeValue));
        builder.AddComponentParameter(18, "WrapperClass", CompactLineItemClass);
        builder.CloseComponent();

        // Net Basis shows the unreduced sum of the kept entries, while the Gross Basis row above
        // shows that sum less the basis fees.
        builder.OpenComponent<BreakdownRecord>(20);
        builder.AddComponentParameter(21, "Label", "Net Basis:");
        builder.AddComponentParameter(22, "Value", GetFormattedValue((BigDecimal)cachedApplicableTransactionValue));
        builder.AddComponentParameter(23, "WrapperClass", CompactLineItemClass);
        builder.CloseComponent();
    }
}

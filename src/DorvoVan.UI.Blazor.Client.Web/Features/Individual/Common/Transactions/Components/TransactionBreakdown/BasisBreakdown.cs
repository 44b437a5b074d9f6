/*
 * Renders the basis section of a transaction breakdown: a header row, one row for each entry of
 * the capital-gains breakdown's basis values, a divider, and a Cost Basis total. Everything is
 * wrapped in a ContentLoader. The loader receives BuildBreakdownRows as its loaded content
 * together with the CapitalGainsBreakdownLoaded flag, so the rows are produced by invoking that
 * delegate inside the loader.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using DorvoVan.Numerics;
using DorvoVan.UI.Blazor.Components.Common.ContentLoading;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionBreakdown;

public class BasisBreakdown : BreakdownBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", WrapperClass);
        builder.OpenComponent<ContentLoader>(2);
        builder.AddComponentParameter(3, "LoadedExpression", CapitalGainsBreakdownLoaded);
        builder.AddComponentParameter(4, "LoaderType", LoaderType);
        builder.AddComponentParameter(5, "LoaderClass", LoaderClass);
        // The method group is cast to RenderFragment because AddComponentParameter takes an
        // object, and a bare method group has no type that can be passed as one.
        builder.AddComponentParameter(6, "LoadedContent", (RenderFragment)BuildBreakdownRows);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void BuildBreakdownRows(RenderTreeBuilder builder)
    {
        builder.OpenComponent<BreakdownRecord>(7);
        builder.AddComponentParameter(8, "Label", "Basis Breakdown:");
        builder.AddComponentParameter(9, "WrapperClass", HighlightedLineItemClass);
        builder.CloseComponent();

        // A null breakdown falls back to empty dictionaries, so the loop renders no rows and the
        // Cost Basis total stays 0.
        var washDisallowanceValues = CapitalGainsBreakdown?.WashDisallowanceValues ?? ImmutableDictionary<string, AssetValue>.Empty;
        var basisValues = CapitalGainsBreakdown?.BasisValues ?? ImmutableDictionary<string, AssetValue>.Empty;

        var cachedApplicableTransactionValue = 0.0;
        // Each basis entry is keyed by a record index and deconstructs into asset and amount. The
        // same key is used to find the record's wash disallowance.
        foreach (var (index, (recordAsset, recordAmount)) in basisValues)
        {
            var recordAssetSymbol = GetAsset(recordAsset);
            var record = GetRecord(index);
            // An index with no wash entry subtracts 0. Example: a basis of 100 with a disallowance
            // of 30 shows 70 and adds 70 to the running total.
            var washDisallowance = washDisallowanceValues.GetValueOrDefault(index)?.Value ?? 0;

            var netBasisValue = recordAmount - washDisallowance;
            cachedApplicableTransactionValue += netBasisValue;

            builder.OpenComponent<BreakdownRecord>(10);
            builder.AddComponentParameter(11, "Label", $"{GetFormattedRecordAmount(record)} {GetFormattedAsset(record, recordAssetSymbol, true)}:");
            builder.AddComponentParameter(12, "Value", GetFormattedValue((BigDecimal)netBasisValue));
            builder.AddComponentParameter(13, "WrapperClass", LineItemClass);
            builder.CloseComponent();
        }

        builder.OpenElement(14, "hr");
        builder.AddAttribute(15, "class", HorizontalLineClass);
        builder.CloseElement();

        // The total is the sum of the net rows above. It is accumulated as a double and converted
        // to BigDecimal only for display.
        builder.OpenComponent<BreakdownRecord>(17);
        builder.AddComponentParameter(18, "Label", "Cost Basis:");
        builder.AddComponentParameter(19, "Value", GetFormattedValue((BigDecimal)cachedApplicableTransactionValue));
        builder.AddComponentParameter(20, "WrapperClass", HighlightedLineItemClass);
        builder.CloseComponent();
    }
}

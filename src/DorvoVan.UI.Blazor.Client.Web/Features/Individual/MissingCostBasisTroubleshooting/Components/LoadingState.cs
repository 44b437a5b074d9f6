/*
 * Renders a static placeholder version of a report page, built by hand with RenderTreeBuilder
 * instead of Razor markup. Grey Skeleton blocks stand in for text and inputs. Real child
 * components are mixed in: a summary, an overview, transaction controls and a list. The summary
 * receives the loading value read from the injected state loader on each render. Each skeleton
 * goes through AddSkeleton, which keeps its own sequence numbers inside a region.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionsControls;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.Transactions;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components;

public class LoadingState : StatefulComponent
{
    /// <summary>
    /// Only Value.MissingBasisImpactForAssetLoadingValue is read from this loader, and it is read
    /// at render time.
    /// </summary>
    [Inject]
    public required IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The sequence numbers 0 to 26 are fixed literals that increase through the method, so
        // Blazor's diff can match frames between renders. A new frame needs a number that has not
        // been used yet.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "w-full py-6 px-4 md:px-6 lg:py-8 lg:px-8 text-gray-950");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "text-2xl font-semibold flex flex-row items-center");
        builder.AddContent(4, "Missing Cost Basis Report");
        // The ml-auto class pushes this skeleton to the far right of the flex heading row.
        AddSkeleton(builder, 5, "h-8.5", "w-40", "ml-auto");
        builder.CloseElement();

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "bg-white rounded border px-6 py-5 text-lg font-normal mt-4 w-full text-gray-900 space-y-2");
        AddSkeleton(builder, 8, "h-3.5", "w-full");
        AddSkeleton(builder, 9, "h-3.5", "w-full");
        builder.CloseElement();

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "flex flex-col md:flex-row md:items-end mt-6");
        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "flex flex-col");
        AddSkeleton(builder, 14, "h-4", "w-16", "mb-2");
        AddSkeleton(builder, 15, "h-9", "min-w-[16rem] max-w-[24rem]");
        builder.CloseElement();
        builder.OpenComponent<TransactionTypeSummary>(16);
        builder.AddComponentParameter(17, "LoadingValue", TransactionWarningsState.Value.MissingBasisImpactForAssetLoadingValue);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<OverviewSection>(18);
        // An empty AssetId is passed because no asset is known while the page is loading.
        builder.AddComponentParameter(19, "AssetId", string.Empty);
        builder.CloseComponent();

        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "py-2");
        builder.AddAttribute(22, "id", "transactionsWrapper");
        builder.OpenComponent<TransactionsControls>(23);
        builder.AddComponentParameter(24, "FiltersButtonClass", "ml-auto mr-1");
        builder.AddComponentParameter(25, "WrapperClass", "mb-1");
        builder.CloseComponent();
        builder.OpenComponent<TransactionsList>(26);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// A region starts a new sequence scope, so the Skeleton frames can reuse 0 to 4 without
    /// clashing with the caller's numbers. For example, a call with sequence 5 becomes region 5
    /// holding Skeleton 0.
    /// </summary>
    private static void AddSkeleton(RenderTreeBuilder builder, int sequence, string height, string width, string? cssClass = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<Skeleton>(0);
        // When cssClass is null, sequence 1 is simply skipped. The remaining numbers stay the same
        // either way.
        if (cssClass is not null)
        {
            builder.AddComponentParameter(1, "Class", cssClass);
        }
        builder.AddComponentParameter(2, "Height", height);
        builder.AddComponentParameter(3, "Width", width);
        builder.AddComponentParameter(4, "SkeletonType", SkeletonType.Default);
        builder.CloseComponent();
        builder.CloseRegion();
    }
}

/*
 * Lays out the balance report header: an asset picker, an account picker and a transaction type
 * summary. Each picker is replaced by a pair of skeleton placeholders until its own loading flag
 * says Loaded. The report state and the account options load independently, so either picker can
 * appear first. Choosing an asset dispatches a SelectBalanceReportAction. The picker then shows
 * SelectedAssetId from state, so the new choice is displayed once the state holds it.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Components.AccountPicker;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Components.AssetPicker;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.SelectBalanceReport;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Components.BalanceReportHeader;

public class BalanceReportHeader : StatefulComponent
{
    [Inject] public required IStateLoader<AssetBalanceReportState> AssetBalanceReportState { get; set; }
    [Inject] public required IDispatcher Dispatcher { get; set; }

    /// <summary>
    /// A null or empty id is ignored, so clearing the picker dispatches nothing and the previous
    /// report stays selected.
    /// </summary>
    private void SelectAsset(string assetId)
    {
        if (!string.IsNullOrEmpty(assetId))
        {
            Dispatcher.Dispatch(new SelectBalanceReportAction(assetId));
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");

        __builder.AddAttribute(1, "class", "flex flex-col mt-6 md:flex-row md:items-end md:flex-wrap gap-4");



        // Any loading value other than Loaded, not just an in-progress one, shows the placeholders
        // instead of the picker.
        if (AssetBalanceReportState.Value.LoadingValue != LoadingValue.Loaded)
        {
            __builder.OpenElement(2, "div");

            __builder.AddAttribute(3, "class", "flex flex-col");
            __builder.OpenComponent<Skeleton>(4);

            __builder.AddComponentParameter(5, "Height", "h-4");
            __builder.AddComponentParameter(6, "Width", "h-16");
            __builder.AddComponentParameter(7, "Class", "mb-2");
            __builder.AddComponentParameter(8, "SkeletonType", SkeletonType.FullyRounded);
            __builder.CloseComponent();

            __builder.AddMarkupContent(9, "\n            ");

            __builder.OpenComponent<Skeleton>(10);

            __builder.AddComponentParameter(11, "Height", "h-9");
            __builder.AddComponentParameter(12, "Width", "min-w-[16rem] max-w-[24rem]");
            __builder.AddComponentParameter(13, "SkeletonType", SkeletonType.FullyRounded);
            __builder.CloseComponent();

            __builder.CloseElement();
        }

        else
        {
            // The picker is created only once the report state is loaded, because its options are
            // read from that state's AssetIds.
            __builder.OpenComponent<AssetPicker.AssetPicker>(14);

            // The displayed selection comes from the state, not from a local field, so it reflects
            // whatever the dispatched action stored.
            __builder.AddComponentParameter(15, "SelectedAsset", AssetBalanceReportState.Value.SelectedAssetId);
            // Every change from the picker goes to SelectAsset, which filters empty ids before
            // dispatching.
            __builder.AddComponentParameter(16, "SelectedAssetChanged", EventCallback.Factory.Create<string>(this, EventCallback.Factory.Create<string>(this, SelectAsset)));
            // The expression points the picker's For at the state's SelectedAssetId.
            __builder.AddComponentParameter(17, "For", (System.Linq.Expressions.Expression<System.Func<string>>) (() => AssetBalanceReportState.Value.SelectedAssetId));
            __builder.CloseComponent();
        }



        // This flag is separate from the report's own loading value. The account picker can be
        // missing while the asset picker is shown, and the reverse.
        if (AssetBalanceReportState.Value.AccountOptionsLoadingValue == LoadingValue.Loaded)
        {
            // The account picker takes no parameters here.
            __builder.OpenComponent<AccountPicker.AccountPicker>(18);
            __builder.CloseComponent();
        }

        else
        {
            // Same two-skeleton placeholder as the asset section, sized to match the picker.
            __builder.OpenElement(19, "div");

            __builder.AddAttribute(20, "class", "flex flex-col");
            __builder.OpenComponent<Skeleton>(21);

            __builder.AddComponentParameter(22, "Height", "h-4");
            __builder.AddComponentParameter(23, "Width", "h-16");
            __builder.AddComponentParameter(24, "Class", "mb-2");
            __builder.AddComponentParameter(25, "SkeletonType", SkeletonType.FullyRounded);
            __builder.CloseComponent();

            __builder.AddMarkupContent(26, "\n            ");

            __builder.OpenComponent<Skeleton>(27);

            __builder.AddComponentParameter(28, "Height", "h-9");
            __builder.AddComponentParameter(29, "Width", "min-w-[16rem] max-w-[24rem]");
            __builder.AddComponentParameter(30, "SkeletonType", SkeletonType.FullyRounded);
            __builder.CloseComponent();

            __builder.CloseElement();
        }



        // The summary is rendered whatever either loading flag says.
        __builder.OpenComponent<TransactionTypeSummary>(31);
        __builder.CloseComponent();



        __builder.CloseElement();
    }
}

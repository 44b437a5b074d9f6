/*
 * Renders a row of four labelled transaction counts (trades, deposits, withdrawals, uncategorized)
 * from the transaction metadata store. Each count is formatted with the culture held in the
 * individual state. BuildRenderTree gives each section its own region and passes RenderSection a
 * deferred formatter. RenderSection calls that formatter only when both the store's loading value
 * and the LoadingValue parameter are Loaded. Otherwise each count slot shows a small text skeleton
 * instead.
 */
using System;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using static DorvoVan.UI.Blazor.Components.Common.Attributes;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components;

public class TransactionTypeSummary : StatefulComponent
{
    /// <summary>
    /// Only Value.CultureInfo is read from this state, to format the counts with the user's digit
    /// grouping.
    /// </summary>
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
    
    [Inject] public required IState<TransactionMetadataState> TransactionMetadataState { get; set; }
    
    private TransactionTypeCounts TransactionTypeCounts => TransactionMetadataState.Value.TransactionTypeCounts;
    
    /// <summary>
    /// A parent can keep the skeletons showing by passing a value other than Loaded; by default
    /// only the store's own loading value decides.
    /// </summary>
    [Parameter] public LoadingValue LoadingValue { get; set; } = LoadingValue.Loaded;
    
    /// <summary>
    /// Both values must be Loaded; if either is not, all four sections render CountSkeleton in
    /// place of their numbers.
    /// </summary>
    private bool TransactionTypeCountsLoaded => TransactionMetadataState.Value.TransactionTypeCountsLoadingValue == LoadingValue.Loaded && 
                                                LoadingValue == LoadingValue.Loaded;

    private const string ItemsCenterClass = "flex items-center";
    
    private const string SectionTextClass = "flex items-center space-x-1 text-lg text-gray-900";
    private const string SectionHighlightedTextClass = "flex items-center text-gray-950 font-medium";
    
    private const string SectionIconWrapperClass = "flex items-center rounded-full bg-white mr-2 p-1 justify-center w-max";
            
    private static string WrapperClass => FadeInAnimation[AnimationDuration.Small] + " flex flex-col mt-4 mb-2 space-y-1.5 ml-0 md:space-y-0 md:mt-0 md:items-center md:flex-row md:ml-auto md:space-x-4.5";

    /// <summary>
    /// Captures no instance state, so one static fragment is shared by every section and every
    /// instance of the component.
    /// </summary>
    private static readonly RenderFragment CountSkeleton = builder =>
    {
        builder.OpenComponent<Skeleton>(0);
        builder.AddComponentParameter(1, "SkeletonType", SkeletonType.Text);
        builder.AddComponentParameter(2, "Height", "h-4");
        builder.AddComponentParameter(3, "Width", "w-6");
        builder.CloseComponent();
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", WrapperClass);

        // Each section sits in its own region so RenderSection can restart its sequence numbers at
        // 0 without clashing with the outer numbers or with the other sections.
        builder.OpenRegion(2);
        // "N0" means no decimals with group separators, so 12345 under en-US renders as "12,345".
        RenderSection(builder, SectionIconWrapperClass, IconType.SwitchHorizontal, "Trades:",
            () => TransactionTypeCounts.Trades.ToString("N0", IndividualState.Value.CultureInfo));
        builder.CloseRegion();

        builder.OpenRegion(3);
        // Deposits and withdrawals append a colour class to the shared icon wrapper class; trades
        // and uncategorized use the wrapper class unchanged.
        RenderSection(builder, $"{SectionIconWrapperClass} text-success-400", IconType.ArrowDownLeft, "Deposits:",
            () => TransactionTypeCounts.Deposits.ToString("N0", IndividualState.Value.CultureInfo));
        builder.CloseRegion();

        builder.OpenRegion(4);
        RenderSection(builder, $"{SectionIconWrapperClass} text-danger-400", IconType.ArrowUpRight, "Withdrawals:",
            () => TransactionTypeCounts.Withdrawals.ToString("N0", IndividualState.Value.CultureInfo));
        builder.CloseRegion();

        builder.OpenRegion(5);
        RenderSection(builder, SectionIconWrapperClass, IconType.QuestionMarkCircle, "Uncategorized:",
            () => TransactionTypeCounts.Uncategorized.ToString("N0", IndividualState.Value.CultureInfo));
        builder.CloseRegion();

        builder.CloseElement();
    }

    private void RenderSection(RenderTreeBuilder builder, string iconWrapperClass, IconType iconType, string label, Func<string> formattedCount)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", ItemsCenterClass);

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", iconWrapperClass);
        builder.OpenComponent<Icon>(4);
        builder.AddComponentParameter(5, "Type", iconType);
        builder.AddComponentParameter(6, "Size", (Size?)Size.Small);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", SectionTextClass);
        builder.OpenElement(9, "div");
        builder.AddContent(10, label);
        builder.CloseElement();

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", SectionHighlightedTextClass);
        // The formatter is only invoked in this branch, so counts are not read or formatted while
        // data is loading.
        if (TransactionTypeCountsLoaded)
        {
            builder.AddContent(13, formattedCount());
        }
        else
        {
            // A separate sequence number (14, not 13) makes the diff treat the switch between
            // skeleton and text as replaced content rather than an update of the same frame.
            builder.AddContent(14, CountSkeleton);
        }
        builder.CloseElement();

        // Closes the text wrapper opened at 92; the next line closes the section's outer row.
        builder.CloseElement();
        builder.CloseElement();
    }
}

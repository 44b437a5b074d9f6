/*
 * Renders a row of up to three overlapping asset icons for a transaction, looked up by id from the
 * assets state and drawn through the AssetIcon component. When more than three ids are given, only
 * two icons are drawn and a "+N" circle takes the third slot. Icon sizes follow the virtual-scroll
 * display mode, and asset tooltips are turned off for ignored transactions. The transaction
 * arrives as a cascading parameter named "Transaction".
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Assets.Components;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Services;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Immutable;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;


public class TransactionRecordsIconGroup : StatefulComponent
{
    [Inject]
    public IState<AssetsState>? AssetsState { get; set; }

    [Inject]
    private IStateUtils? StateUtils { get; set; }

    [CascadingParameter(Name = "Transaction")]
    public required global::DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction Transaction { get; set; }

    [Parameter]
    public IReadOnlySet<string> AssetIds { get; set; } = new HashSet<string>();

    [Parameter]
    public VirtualScrollDisplayMode TransactionDisplayMode { get; set; }

    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// Example: 5 ids gives overflow, so 2 icons are shown and ExtraCount is 3 ("+3"). With exactly
    /// 3 ids, all three are shown and there is no overflow circle.
    /// </summary>
    private int MaxAssets => ShowOverflowIcon ? 2 : 3;

    private bool ShowOverflowIcon => AssetIds.Count > 3;

    /// <summary>
    /// This is zero or negative when there is no overflow, but it is only rendered when
    /// ShowOverflowIcon is true.
    /// </summary>
    private int? ExtraCount => AssetIds.Count - MaxAssets;

    /// <summary>
    /// Which ids are shown follows the enumeration order of the supplied set.
    /// </summary>
    private IEnumerable<string> DisplayAssets => AssetIds.Take(MaxAssets);

    private IImmutableList<Account> Accounts => StateUtils!.GetAccountsForTransaction(Transaction).ToImmutableList();

    private Platform? Platform
    {
        get
        {
            var account = Accounts.FirstOrDefault(account => account.ParentAccountId == null);

            return account == null
                ? null
                : StateUtils!.GetPlatformForAccount(account.Id);
        }
    }

    private string WrapperClasses => $"flex flex-shrink-0 items-center -space-x-2 mr-1.5 sm:mr-4 {Class}";

    private string IconClasses => $"rounded-full bg-gray-100 border-2 border-white {IconModeClasses}";

    /// <summary>
    /// Modes other than Table and List produce null, which interpolates as an empty string and
    /// leaves the icons unsized.
    /// </summary>
    private string? IconModeClasses
        => TransactionDisplayMode switch
        {
            VirtualScrollDisplayMode.Table => "w-6 h-6",
            VirtualScrollDisplayMode.List => "w-6 h-6 md:w-7 md:h-7",
            _ => null
        };

    private string OverflowClass => $"z-10 flex items-center justify-center text-gray-700 text-sm {IconClasses}";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", WrapperClasses);

        foreach (var assetId in DisplayAssets)
        {
            Asset asset = AssetsState!.Value.GetAsset(assetId);

            builder.OpenComponent<AssetIcon>(2);
            builder.AddComponentParameter(3, "Asset", asset);
            builder.AddComponentParameter(4, "WrapperClass", IconClasses);
            // Ignored transactions render their asset icons without tooltips, and secondary icons
            // are always suppressed here.
            builder.AddComponentParameter(5, "DisableTooltip", Transaction.Ignored);
            builder.AddComponentParameter(6, "DisableSecondaryIcon", true);
            builder.CloseComponent();
        }

        if (ShowOverflowIcon)
        {
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", OverflowClass);
            // The markup and content together render as "+N", for example "+3".
            builder.AddMarkupContent(9, "\n            +");
            builder.AddContent(10, ExtraCount);
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}

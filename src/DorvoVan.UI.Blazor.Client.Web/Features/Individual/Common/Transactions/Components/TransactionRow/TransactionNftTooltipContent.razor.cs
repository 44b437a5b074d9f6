/*
 * Renders the body of the NFT tooltip: the preview image, the name and the asset count. These fade
 * in once the image reports its load result. The three-state _imageLoaded field drives both the
 * opacity classes and the failure check, and only HandleImageLoad changes it.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;

public partial class TransactionNftTooltipContent : ComponentBase
{
    [Parameter] public NftPreview? NftPreview { get; set; }

    [Parameter] public int AssetsCount { get; set; }

    /// <summary>
    /// Null until the image reports, then true or false; while it is null, every element stays at
    /// opacity-0.
    /// </summary>
    private bool? _imageLoaded;

    private const string ItemsCenter = "flex items-center";
    private const string TransitionOpacityClass = "transition-opacity duration-200";
    private const string FullyOpaqueClass = "opacity-100";
    private const string InitialOpacityClass = "opacity-0";

    /// <summary>
    /// Counts as failed when the image reported an error, or when the preview has neither an image
    /// link nor a name. A null preview therefore counts as failed.
    /// </summary>
    private bool FailedNftPreview =>
        (_imageLoaded.HasValue && !_imageLoaded.Value) ||
        (string.IsNullOrEmpty(NftPreview?.ImageLink) && string.IsNullOrEmpty(NftPreview?.Name));

    private void HandleImageLoad(bool isSuccess)
    {
        _imageLoaded = isSuccess;
    }

    /// <summary>
    /// Any reported result, success or failure, makes the content fully opaque, so a failed image
    /// still reveals the fallback text.
    /// </summary>
    private string OpacityClass => _imageLoaded.HasValue ? FullyOpaqueClass : InitialOpacityClass;

    private string ImageClass => $"{OpacityClass} {TransitionOpacityClass} max-w-20 max-h-20";

    private string ImageTextClass => $"{OpacityClass} {TransitionOpacityClass} font-semibold text-lg max-w-[11rem] break-words";

    private string AssetsCountClass => $"{OpacityClass} {TransitionOpacityClass} !mt-0.5 !mb-0";

    private string WrapperClass => $"{ItemsCenter} {WrapperHeightClass} flex-col space-y-2 p-1 min-w-[4.8rem]";

    /// <summary>
    /// A failed preview drops the minimum height so the wrapper shrinks to its content.
    /// </summary>
    private string? WrapperHeightClass => !FailedNftPreview ? "min-h-[7.2rem]" : null;
}

/*
 * Modal for entering missing historical prices in bulk, with default layout options that callers
 * can reuse. Closing the modal through OnClose reports a result with Canceled set to true.
 */
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.BulkMissingHistoricalPrice;

public partial class BulkMissingHistoricalPriceModal
    : ModalParametersBase<BulkMissingHistoricalPriceModal.Parameters, BulkMissingHistoricalPriceModal.Result>
{
    [Parameter]
    public override required Parameters Param { get; set; }

    /// <summary>
    /// Full width on small screens, two thirds from the md breakpoint and half from xl, with no
    /// padding.
    /// </summary>
    public static readonly ModalOptions DefaultOptions = new()
    {
        Width = "w-full md:w-2/3 xl:w-2/4",
        Padding = "px-0 py-0",
        AllowOverflow = true,
        RemoveTransform = true,
    };

    public override void OnClose()
    {
        SetResult(Result.ToResult(true));
    }
}

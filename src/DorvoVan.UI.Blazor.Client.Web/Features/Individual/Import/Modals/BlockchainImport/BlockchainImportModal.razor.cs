/*
 * Backs a modal whose result is a bool, reporting false when closed, with the same width and
 * overflow options as the API import modal.
 */
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.BlockchainImport;

public partial class BlockchainImportModal : ModalBase<bool>
{
    public static readonly ModalOptions DefaultOptions = new()
    {
        Width = "w-5/6 sm:w-1/2 md:w-3/5 lg:w-1/3",
        RemoveTransform = true,
        AllowOverflow = true,
    };

    public override void OnClose() => SetResult(false);
}

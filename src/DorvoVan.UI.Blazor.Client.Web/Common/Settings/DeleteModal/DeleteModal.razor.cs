/*
 * Code-behind for a confirmation dialog whose result is a bool: the Delete action reports true,
 * while Cancel and closing the dialog both report false, so callers only proceed on an explicit
 * delete.
 */
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Settings.DeleteModal;

public partial class DeleteModal : ModalParametersBase<DeleteParameters, bool>
{
    private const string BodyClass = "w-full flex-col text-center text-lg font-normal text-gray-700";

    private const string HeaderWrapperClass = "flex justify-center";

    private const string FooterClass = "justify-center mx-auto space-x-4 pt-8";

    /// <summary>
    /// Supplies the header and body text the dialog shows.
    /// </summary>
    [Parameter]
    public override DeleteParameters Param { get; set; } = null!;

    private void Cancel() => SetResult(false);

    private void Delete() => SetResult(true);

    /// <summary>
    /// Closing by any route other than the buttons counts as a cancel.
    /// </summary>
    public override void OnClose() => SetResult(false);
}

/*
 * Shows a success message built from SuccessParameters and resolves a boolean result: true when
 * the confirm button is used, false when the modal is closed.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.SuccessModal;

public partial class SuccessModal : ModalParametersBase<SuccessParameters, bool>
{
    private void Confirm() => SetResult(true);
    /// <summary>
    /// Closing the modal without confirming resolves the result as false, so callers can tell a
    /// dismissal from a confirmation.
    /// </summary>
    public override void OnClose() => SetResult(false);

    [Parameter] public override SuccessParameters Param { get; set; } = null!;

    /// <summary>
    /// Utility class strings used in the markup to center the body, header and footer.
    /// </summary>
    const string BodyClass = "w-full flex-col text-center text-lg font-normal text-gray-700 mb-4";
    const string HeaderWrapperClass = "flex justify-center";
    const string FooterClass = "justify-center";
}

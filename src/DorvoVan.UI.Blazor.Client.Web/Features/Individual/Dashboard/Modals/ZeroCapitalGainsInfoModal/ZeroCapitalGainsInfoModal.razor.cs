/*
 * Code-behind for a zero capital gains info modal that takes a form name and sets its result to
 * true when it is closed.
 */
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.ZeroCapitalGainsInfoModal;

public partial class ZeroCapitalGainsInfoModal : ModalParametersBase<ZeroCapitalGainsInfoParameters, bool>
{
    [Parameter] public override ZeroCapitalGainsInfoParameters Param { get; set; } = null!;

    public override void OnClose()
    {
        SetResult(true);
    }
}

/*
 * Code-behind for the tax report downloads modal; it takes the downloads Parameters and sets the
 * modal's result to true when it is closed.
 */
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.TaxReportDownloads;

public partial class TaxReportDownloadsModal : ModalParametersBase<Parameters, bool>
{
    [Parameter] public override Parameters Param { get; set; } = null!;

    public override void OnClose()
    {
        SetResult(true);
    }
}

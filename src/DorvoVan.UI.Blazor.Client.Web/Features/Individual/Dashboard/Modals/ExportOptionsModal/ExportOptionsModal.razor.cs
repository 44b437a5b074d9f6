/*
 * Modal that takes a report download option and its category as parameters and always reports true
 * when closed.
 */
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.ExportOptionsModal;

/// <summary>
/// Positional record bundling the download option, whose export choices the picker reads, with its
/// report category.
/// </summary>
public record ExportOptionsModalParameters(
    ReportDownloadOption ReportDownloadOption,
    ReportDownloadCategory Category
);

public partial class ExportOptionsModal : ModalParametersBase<ExportOptionsModalParameters, bool>
{
    [Parameter]
    public override ExportOptionsModalParameters Param { get; set; } = null!;
    /// <summary>
    /// Any dismissal yields true as the modal result.
    /// </summary>
    public override void OnClose()
    {
        SetResult(true);
    }
}

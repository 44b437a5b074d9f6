/*
 * Code-behind for a modal that guides the user through importing a report into tax software. It
 * reads the chosen ReportDownloadOption from Param, maps its export type to a display name, and
 * builds the body sentence around that name. The CSS class constants are for the markup. Closing
 * sets the result to true.
 */
using DorvoVan.UI.Blazor.Client.Web.Common;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.TaxReportHelpGuideModal;

public partial class TaxReportHelpGuideModal : ModalParametersBase<TaxReportHelpGuideParameters, bool>
{
    private const string BodyClass = "w-full flex-col text-lg font-normal text-gray-700 mb-4";
    private const string HeaderWrapperClass = "flex justify-start";
    private const string FooterClass = "justify-end";
    [Parameter] public override TaxReportHelpGuideParameters Param { get; set; } = null!;

    /// <summary>
    /// Param is null until it is assigned, so reading this or anything built on it before then
    /// throws.
    /// </summary>
    private ReportDownloadOption ReportDownloadOption => Param.ReportDownloadOption;

    /// <summary>
    /// Known tax software exports get a display name, and the two TurboTax exports share one
    /// name. Any other id falls back to the option's own Name.
    /// </summary>
    private string TaxSoftwareName =>
        ReportDownloadOption.ExportType switch
        {
            DorvoVan.Common.ExportType.FileImportTaxAct => "Tax Act",
            DorvoVan.Common.ExportType.FileImportTurboTaxOnline or DorvoVan.Common.ExportType.FileImportTurboTaxDesktopTxf => "Turbo Tax",
            DorvoVan.Common.ExportType.FileImportHrBlockDesktopTxf => "H&R Block",
            DorvoVan.Common.ExportType.FileImportTaxSlayer => "TaxSlayer",
            _ => ReportDownloadOption.Name
        };

    /// <summary>
    /// The name sits inside a bold HTML tag in the string, so the markup must render it as HTML.
    /// For example, FileImportTaxSlayer gives "...into &lt;b&gt;TaxSlayer&lt;/b&gt; requires...".
    /// </summary>
    private string BodyText =>
        $"Importing crypto into <b>{TaxSoftwareName}</b> requires some instructions to be followed very closely. Please read this guide to ensure your crypto taxes get filed correctly.";

    public override void OnClose()
    {
        SetResult(true);
    }
}

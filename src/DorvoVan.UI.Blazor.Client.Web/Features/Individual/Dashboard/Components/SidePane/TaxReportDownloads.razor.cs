/*
 * Code-behind for a side-pane Blazor component that lists the selected report's download
 * categories and opens a modal for a clicked one. CategoryReports reads the injected report state
 * each time it is accessed, sorts categories by their Order value and pairs each with its
 * position. The click handler passes that sequence and the clicked id to the modal. The remaining
 * members turn a display type into CSS class strings for category rows and icons.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.TaxReportDownloads;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.SidePane;

public partial class TaxReportDownloads : StatefulComponent
{
    [Inject]
    public IModalService ModalService { get; set; } = null!;

    [Inject]
    public IStateLoader<ReportState> ReportState { get; set; } = null!;

    /// <summary>
    /// Empty when no report is selected. The index is the position after sorting, so categories
    /// with Order 5, 1 and 3 get indexes 2, 0 and 1.
    /// </summary>
    private IEnumerable<(ReportDownloadCategory category, IImmutableSet<ReportDownloadOption> options, int index)>
        CategoryReports =>
        ReportState.Value.SelectedReport != null
            ? ReportState.Value.SelectedReport.CategoryReports
                .OrderBy(o => o.Key.Order)
                .Select((reportCategory, index) =>
                    (reportCategory.Key, reportCategory.Value, index))
            : [];

    private async Task HandleReportGroupClick(int id)
    {
        // CategoryReports is a deferred LINQ query, so the sorting runs whenever the modal
        // enumerates it, not here.
        var parameters = new Parameters(
            SelectedReportCategoryId: id,
            CategoryReports: CategoryReports
        );

        var options = new DorvoVan.UI.Blazor.Components.Services.Modal.Configuration.ModalOptions
        {
            Width = "w-full md:w-2/3 lg:w-1/2 2xl:w-1/3",
            Padding = "px-0 pt-8 pb-0"
        };

        // The call waits until the modal finishes; its bool result is not used.
        await ModalService.Show<TaxReportDownloadsModal, Parameters, bool>(parameters, options);
    }

    /// <summary>
    /// Shared base for both row styles: the interactive variant adds hover and pointer classes, the
    /// static one a default cursor.
    /// </summary>
    private const string ReportCategoryCommonClasses =
        "flex items-center px-6 py-4 transition duration-200 ease-in-out transition-colors border-b border-gray-200 last:border-0 rounded";

    private static string ReportCategoryInteractiveClasses =>
        $"{ReportCategoryCommonClasses} hover:bg-gray-50 cursor-pointer";

    private static string ReportCategoryStaticClasses => $"{ReportCategoryCommonClasses} cursor-default";

    /// <summary>
    /// Values outside the listed cases fall back to the same gray as Default.
    /// </summary>
    private string IconBackground(DorvoVan.UI.Common.Enums.DisplayType displayType) => displayType switch
    {
        DorvoVan.UI.Common.Enums.DisplayType.Primary => "bg-primary-200",
        DorvoVan.UI.Common.Enums.DisplayType.Success => "bg-success-100",
        DorvoVan.UI.Common.Enums.DisplayType.Danger => "bg-danger-100",
        DorvoVan.UI.Common.Enums.DisplayType.Warning => "bg-warning-100",
        DorvoVan.UI.Common.Enums.DisplayType.Default => "bg-gray-200",
        _ => "bg-gray-200"
    };

    /// <summary>
    /// Values outside the listed cases fall back to the same text color as Default.
    /// </summary>
    private string IconColor(DorvoVan.UI.Common.Enums.DisplayType displayType) => displayType switch
    {
        DorvoVan.UI.Common.Enums.DisplayType.Primary => "text-primary-400",
        DorvoVan.UI.Common.Enums.DisplayType.Success => "text-success-400",
        DorvoVan.UI.Common.Enums.DisplayType.Danger => "text-danger-400",
        DorvoVan.UI.Common.Enums.DisplayType.Warning => "text-warning-400",
        DorvoVan.UI.Common.Enums.DisplayType.Default => "text-gray-900",
        _ => "text-gray-900"
    };
}

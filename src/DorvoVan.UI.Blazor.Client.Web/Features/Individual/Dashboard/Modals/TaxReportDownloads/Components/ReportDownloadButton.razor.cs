/*
 * Renders one export button for a report download option, plus optional warning and reset icon
 * buttons. The label, style, spinner and enabled state all come from the export status stored in
 * report state under the pair of selected report id and the option's export type. Clicking
 * dispatches a Fluxor request action and awaits the task on that request for the outcome. A
 * completed export is downloaded; any other status starts generation. Options that offer export
 * choices but have no chosen value open the export options modal instead. A successful
 * tax-software download replaces the current modal with the help guide.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.ExportOptionsModal;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.TaxReportHelpGuideModal;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Features.Individual.Report.Actions;
using DorvoVan.UI.State.Features.Individual.Report.Actions.DownloadExportFile;
using DorvoVan.UI.State.Features.Individual.Report.Actions.GenerateExport;
using DorvoVan.UI.State.Features.Individual.Report.Enums;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.TaxReportDownloads.Components;

public class ReportDownloadButton : StatefulComponent
{
    [Inject]
    public IStateLoader<ReportState> ReportState { get; set; } = null!;

    [Inject]
    public IModalService ModalService { get; set; } = null!;

    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;

    [Inject]
    public ISnackbarService SnackbarService { get; set; } = null!;

    [Inject]
    public IJSRuntimeService JsRuntimeService { get; set; } = null!;

    [Parameter]
    public string Class { get; set; } = null!;

    [Parameter]
    public ReportDownloadOption ReportDownloadOption { get; set; } = null!;

    [Parameter]
    public ReportDownloadCategory ReportDownloadCategory { get; set; } = null!;

    /// <summary>
    /// When null and the option has export choices, generating opens the choice modal instead. When
    /// set, the value is sent with the generate request and the reset button stays hidden.
    /// </summary>
    [Parameter]
    public int? ExportOptionValue { get; set; }

    /// <summary>
    /// Nullable Value throws InvalidOperationException when no report id is selected, so every
    /// member built on ReportId requires a selection.
    /// </summary>
    private Guid ReportId => ReportState.Value.SelectedReportId!.Value;

    private DorvoVan.Numerics.BigDecimal? TotalCapitalGains =>
        ReportState.Value.SelectedReport?.OverviewValues.TotalCapitalGain;

    /// <summary>
    /// The dictionary is keyed by the (ReportId, ExportType) tuple. A missing entry gives null,
    /// which makes the label "Generate" and the style Secondary.
    /// </summary>
    private ExportStatusResult? ExportStatusForOption =>
        ReportState.Value.ExportStatusResults.GetValueOrDefault(
            (ReportId, ReportDownloadOption.ExportType)
        );

    /// <summary>
    /// Completed maps to "Downloading" while a download is loading and to "Download" otherwise.
    /// InProgress maps to "Generating". A null status or any other status, Failed included, maps to
    /// "Generate".
    /// </summary>
    private string ButtonText =>
        ExportStatusForOption?.Status switch
        {
            ExportStatus.Completed =>
                ExportStatusForOption?.LoadingValue == LoadingValue.Loading
                    ? "Downloading"
                    : "Download",
            ExportStatus.InProgress => "Generating",
            _ => "Generate"
        };

    private DisplayType ButtonDisplayType =>
        ExportStatusForOption?.Status switch
        {
            ExportStatus.InProgress or ExportStatus.Completed => DisplayType.Primary,
            _ => DisplayType.Secondary
        };

    /// <summary>
    /// Visible only for options with export choices, a completed export and no preset value. This
    /// guarantees ExportStatusForOption is non-null whenever ResetExport can be clicked.
    /// </summary>
    private bool ShowResetButton =>
        ReportDownloadOption.ExportOptions?.Any() == true
        && ExportStatusForOption?.Status == ExportStatus.Completed
        && !ExportOptionValue.HasValue;

    private bool ShowSpinnerIcon =>
        ExportStatusForOption?.LoadingValue == LoadingValue.Loading
        || ExportStatusForOption?.Status == ExportStatus.InProgress;

    /// <summary>
    /// Opens the help article through the JS runtime service in a new tab ("_blank").
    /// </summary>
    private async Task OpenZeroCapitalGainsHelpGuide()
    {
        await JsRuntimeService.OpenLink(
            "https://help.dorvovan.io/en/articles/6156161-how-to-report-crypto-income",
            "_blank"
        );
    }

    private async Task TriggerExport()
    {
        // The status is re-read at click time, so the branch follows the current state, not the
        // state at the last render.
        if (ExportStatusForOption?.Status == ExportStatus.Completed)
        {
            await HandleDownload();
        }
        else
        {
            await HandleGenerate();
        }
    }

    private async Task HandleDownload()
    {
        // If there is no status entry, the method returns without dispatching anything.
        if (ExportStatusForOption is null)
        {
            return;
        }

        var downloadFileRequest = new DownloadExportFileActionRequest
        {
            ReportId = ReportId,
            ExportStatusResult = ExportStatusForOption
        };

        Dispatcher.Dispatch(downloadFileRequest);

        // Awaits the request's Result task, which resolves to a success flag that decides the
        // follow-up UI.
        var result = await downloadFileRequest.Result.Task;
        await HandleDownloadCompletion(result);
    }

    /// <summary>
    /// For tax-software exports, the current modal is closed and the help guide is shown after a
    /// successful download; the error snackbar is added on failure.
    /// </summary>
    private async Task HandleDownloadCompletion(bool isSuccess)
    {
        if (isSuccess && ReportDownloadOption.IsTaxSoftwareDownload)
        {
            // Close is started on a separate task without being awaited, then the help guide modal
            // is shown and awaited.
            _ = Task.Run(() => ModalService.Close());
            await ModalService.Show<TaxReportHelpGuideModal.TaxReportHelpGuideModal, TaxReportHelpGuideParameters, bool>(
                new TaxReportHelpGuideParameters("Download Succeeded!", ReportDownloadOption),
                DefaultOptions.Standard
            );
        }

        if (!isSuccess)
        {
            SnackbarService.Add(
                "There was an error downloading your report. If this problem persists please contact support.",
                DisplayType.Danger,
                autoRemove: false
            );
        }
    }

    private async Task HandleGenerate()
    {
        // The property pattern is false for both null and empty choice lists, so those options
        // dispatch a generate request directly.
        if (ReportDownloadOption.ExportOptions is { Count: > 0 })
        {
            if (!ExportOptionValue.HasValue)
            {
                // The current modal is closed and the choice modal opens with this option and
                // category. The method then returns without dispatching a generate request.
                _ = Task.Run(() => ModalService.Close());
                var parameters = new ExportOptionsModalParameters(
                    ReportDownloadOption,
                    ReportDownloadCategory
                );
                await ModalService.Show<ExportOptionsModal.ExportOptionsModal, ExportOptionsModalParameters, bool>(
                    parameters,
                    DefaultOptions.StandardAllowOverflow
                );
                return;
            }
        }

        var generateFileRequest = new GenerateExportActionRequest
        {
            ReportId = ReportId,
            ReportDownloadOption = ReportDownloadOption,
            ExportOptionValue = ExportOptionValue,
            Result =
                new TaskCompletionSource<(ExportStatus exportStatus, bool isSuccess)>()
        };

        Dispatcher.Dispatch(generateFileRequest);

        var (exportStatus, isSuccess) = await generateFileRequest.Result.Task;
        // An error appears only when both conditions hold. (Failed, false) shows the snackbar,
        // while (Failed, true) and (Completed, false) do not.
        if (exportStatus == ExportStatus.Failed && !isSuccess)
        {
            SnackbarService.Add(
                "There was an error generating your report. If this problem persists please contact support.",
                DisplayType.Danger,
                autoRemove: false
            );
        }
    }

    private async Task ResetExport()
    {
        // Reading ExportType here relies on ShowResetButton having required a Completed status, so
        // the entry exists when the reset button is clicked.
        Dispatcher.Dispatch(
            new ResetExportStatusAction
            {
                ExportType = ExportStatusForOption.ExportType,
                ReportId = ReportId
            }
        );

        // The reset button only shows when ExportOptionValue is null and choices exist.
        // HandleGenerate therefore always reaches the export options modal from here instead of
        // dispatching generation.
        await HandleGenerate();
    }

    private bool ShowZeroCapitalGainsWarning(ReportDownloadOption reportOption)
    {
        // When no report is selected, TotalCapitalGains is null and null == 0 is false, so no
        // warning appears.
        var isZeroCapitalGains = TotalCapitalGains == 0;
        // Both bounds are inclusive, so Ids 100 through 107 count as capital-gains options.
        var isCapitalGainsRelated = reportOption.Id is >= 100 and <= 107;

        // The Generate button shows zero-dollar capital gains warning
        // - When total capital gains is zero
        // - And export option is a capital gains report
        return isZeroCapitalGains && isCapitalGainsRelated;
    }

    private bool GenerateButtonDisabled(ReportDownloadOption reportOption)
    {
        // The zero-gains warning disables the button regardless of export status.
        if (ShowZeroCapitalGainsWarning(reportOption))
        {
            return true;
        }

        // This is the same condition that shows the spinner, so a spinning button is never
        // clickable.
        return ExportStatusForOption?.LoadingValue == LoadingValue.Loading
            || ExportStatusForOption?.Status == ExportStatus.InProgress;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Class);

        // The tooltip wraps the whole row. Its Disabled parameter is true unless the zero-gains
        // warning applies, so the text only shows alongside the warning icon.
        builder.OpenComponent<Tooltip>(2);
        builder.AddComponentParameter(
            3,
            "Content",
            "No capital gains/losses detected. Other crypto-related income (staking, interest, etc.) needs to be reported on your tax return. Click for more information."
        );
        builder.AddComponentParameter(4, "Disabled", !ShowZeroCapitalGainsWarning(ReportDownloadOption));
        builder.AddComponentParameter(5, "Placement", Placement.Top);
        builder.AddComponentParameter(
            6,
            "ChildContent",
            (RenderFragment)(tooltipContent =>
            {
                tooltipContent.OpenElement(7, "div");
                tooltipContent.AddAttribute(8, "class", "flex items-center justify-center gap-x-1.5 mr-4 md:mr-6");

                // The warning icon is the clickable path to the help article while the main button
                // is disabled.
                if (ShowZeroCapitalGainsWarning(ReportDownloadOption))
                {
                    tooltipContent.OpenComponent<IconButton>(9);
                    tooltipContent.AddComponentParameter(10, "DisplayType", DisplayType.Danger);
                    tooltipContent.AddComponentParameter(11, "Icon", IconType.Warning);
                    tooltipContent.AddComponentParameter(
                        12,
                        "OnClick",
                        EventCallback.Factory.Create<MouseEventArgs>(this, OpenZeroCapitalGainsHelpGuide)
                    );
                    tooltipContent.CloseComponent();
                }

                // Reset is bound to ResetExport, which clears the stored status and then reopens
                // the choice modal.
                if (ShowResetButton)
                {
                    tooltipContent.OpenComponent<IconButton>(13);
                    tooltipContent.AddComponentParameter(14, "DisplayType", DisplayType.Secondary);
                    tooltipContent.AddComponentParameter(15, "Icon", IconType.Refresh);
                    tooltipContent.AddComponentParameter(
                        16,
                        "OnClick",
                        EventCallback.Factory.Create<MouseEventArgs>(this, ResetExport)
                    );
                    tooltipContent.CloseComponent();
                }

                // The label and spinner are built in a nested fragment whose sequence numbers
                // (23–30) are local to that fragment's builder.
                tooltipContent.OpenComponent<Button>(17);
                tooltipContent.AddComponentParameter(18, "Disabled", GenerateButtonDisabled(ReportDownloadOption));
                tooltipContent.AddComponentParameter(19, "DisplayType", ButtonDisplayType);
                tooltipContent.AddComponentParameter(
                    20,
                    "OnClick",
                    EventCallback.Factory.Create<MouseEventArgs>(this, TriggerExport)
                );
                tooltipContent.AddComponentParameter(21, "Size", Size.Medium);
                tooltipContent.AddComponentParameter(
                    22,
                    "ChildContent",
                    (RenderFragment)(buttonContent =>
                    {
                        buttonContent.OpenElement(23, "span");
                        buttonContent.AddContent(24, ButtonText);

                        if (ShowSpinnerIcon)
                        {
                            buttonContent.OpenComponent<Icon>(25);
                            buttonContent.AddComponentParameter(26, "Type", IconType.Spinner);
                            buttonContent.AddComponentParameter(27, "Size", Size.Small);
                            buttonContent.AddComponentParameter(28, "Spin", true);
                            buttonContent.AddComponentParameter(29, "Fill", Fill.Solid);
                            buttonContent.AddComponentParameter(30, "Class", "text-gray-700 ml-2");
                            buttonContent.CloseComponent();
                        }

                        buttonContent.CloseElement();
                    })
                );
                tooltipContent.CloseComponent();

                tooltipContent.CloseElement();
            })
        );
        builder.CloseComponent();

        builder.CloseElement();
    }
}

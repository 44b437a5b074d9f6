/*
 * Renders report-download tabs for the report categories, opening on the tab of the selected
 * category and switching layout when the selected report requires purchase. Data comes from the
 * injected report state loader and app config, while the parent supplies the categories and their
 * tab indexes. The starting tab is set only before the first render; after that, tab changes are
 * left to the user. Icon helpers map a DisplayType to background and text color classes.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Modals;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Tabs;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Configuration;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;
using DorvoVan.Common;
using DorvoVan.Numerics;
using System.Collections.Immutable;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.TaxReportDownloads.Components;

public partial class TaxReportDownloadTabs : StatefulComponent
{
    [Inject] public required IModalService ModalService { get; set; }
    [Inject] public required IStateLoader<ReportState> ReportState { get; set; }
    [Inject] public required IAppConfig AppConfig { get; set; }

    [Parameter] public int SelectedReportCategoryId { get; set; }

    /// <summary>
    /// Each tuple holds a category, its download options and that category's tab index; Item1.Id is
    /// matched against SelectedReportCategoryId.
    /// </summary>
    [Parameter]
    public required IEnumerable<(ReportDownloadCategory, IImmutableSet<ReportDownloadOption>, int)> CategoryReports { get; set; }

    [Parameter] public EventCallback OnCheckoutModalOpen { get; set; }

    private bool BillingOverlayVisible => ReportState.Value.SelectedReport.RequiresPurchase;

    /// <summary>
    /// Rebuilt from configuration on every access, keeping only enabled affiliates, keyed by export
    /// type.
    /// </summary>
    private IDictionary<ExportType, ReportAffiliate> ReportAffiliates => AppConfig
        .ReportAffiliates
        .Where(o => o.Value.Enabled)
        .ToDictionary(k => k.Key, o => o.Value);

    private void OpenCheckoutModal()
    {
        // The parent callback is started without being awaited, so the checkout modal opens
        // without waiting for it to finish.
        OnCheckoutModalOpen.InvokeAsync();
        ModalService.Show<CheckoutModal, CheckoutParameters, bool>(
            new CheckoutParameters(ReportState.Value.SelectedReport),
            CheckoutModal.ModalOptions);
    }

    /// <summary>
    /// Null when no report is selected, because of the null-conditional access.
    /// </summary>
    private BigDecimal? TotalCapitalGains => ReportState.Value.SelectedReport?.OverviewValues
        .TotalCapitalGain;

    /// <summary>
    /// Set once the component has rendered, which stops OnParametersSet from overwriting the user's
    /// tab when parameters change later.
    /// </summary>
    private bool _firstRender = false;

    protected override void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);
        if (firstRender)
        {
            _firstRender = true;
        }
    }

    protected override void OnParametersSet()
    {
        base.OnParametersSet();

        if (!_firstRender)
        {
            // Example: if SelectedReportCategoryId is 3 and the tuple for category Id 3 carries
            // index 1, the second tab opens. First throws when no category matches.
            _activePanelIndex = CategoryReports.First(o => o.Item1.Id == SelectedReportCategoryId).Item3;
        }
    }


    private int _activePanelIndex;

    private string TabsClasses => "overflow-y-hidden";

    private string TabsBodyClasses => BillingOverlayVisible ? null! : "overflow-y-auto";

    private string TabPanelWrapperClasses => BillingOverlayVisible ? "relative" : null!;

    /// <summary>
    /// While purchase is required, the table is clipped to a fixed height and cannot scroll.
    /// </summary>
    private string TableWrapperClasses => BillingOverlayVisible ? "overflow-y-hidden h-72" : null!;

    private string IconWrapper => "flex flex-shrink-0 items-center justify-center h-11 w-11 rounded overflow-hidden";
    /// <summary>
    /// Unlisted display types fall back to the same gray background as Dark.
    /// </summary>
    private string IconBackground(DisplayType displayType)
    {
        return displayType switch
        {
            DisplayType.Forecast => "bg-primary-200",
            DisplayType.Success => "bg-success-100",
            DisplayType.Critical => "bg-danger-100",
            DisplayType.Warning => "bg-warning-100",
            DisplayType.Dark => "bg-gray-200",
            _ => "bg-gray-200"
        };
    }
    /// <summary>
    /// Unlike IconBackground, the fallback differs from Dark: unlisted types get text-primary-900,
    /// not text-gray-900.
    /// </summary>
    private string IconColor(DisplayType displayType)
    {
        return displayType switch
        {
            DisplayType.Forecast => "text-primary-400",
            DisplayType.Success => "text-success-400",
            DisplayType.Critical => "text-danger-400",
            DisplayType.Warning => "text-warning-400",
            DisplayType.Dark => "text-gray-900",
            _ => "text-primary-900"
        };
    }
}

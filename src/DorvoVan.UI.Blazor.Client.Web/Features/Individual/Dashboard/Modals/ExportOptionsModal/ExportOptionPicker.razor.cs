/*
 * Picker that turns the export options of the passed report download option into select entries.
 * It seeds its form model with the first option's value. Param must be supplied before
 * initialisation because both the option list and the default read it.
 */
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.TaxReportDownloads.Components;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.ExportOptionsModal;

public partial class ExportOptionPicker : ComponentBase
{
    [Parameter]
    public ExportOptionsModalParameters Param { get; set; } = null!;

    /// <summary>
    /// Rebuilt on every access. Each option is keyed by its Value, so options with Values 3 and 5
    /// give keys 3 and 5. A null list gives an empty dictionary, and duplicate Values make
    /// ToDictionary throw.
    /// </summary>
    private Dictionary<int, SelectOptionValue<int, SelectOptionData>> Options =>
        (Param.ReportDownloadOption.ExportOptions ?? [])
        .Select(o =>
        (
            key: o.Value,
            option: new SelectOptionValue<int, SelectOptionData>
            {
                DisplayValue = o.DisplayName,
                Value = o.Value,
            }
        )).ToDictionary(o => o.key, o => o.option);

    private FormModel _model = null!;
    protected override void OnInitialized()
    {
        base.OnInitialized();
        // Defaults to the first option's value, or 0 when the list is null or empty.
        _model = new()
        {
            ExportOption = Param.ReportDownloadOption.ExportOptions?.FirstOrDefault()?.Value ?? 0,
        };
    }

    /// <summary>
    /// Backing model for the form; it holds only the selected option's integer Value.
    /// </summary>
    private class FormModel
    {
        public int ExportOption { get; set; }
    }
}

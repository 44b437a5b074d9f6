/*
 * Code-behind for a modal guide on cost basis reallocation, holding the shared CSS class strings,
 * references to three expansion panels and the open state of the about panel. Closing the modal
 * reports an empty Result, and ModalOptions supplies the modal's width and hides its header.
 */
using DorvoVan.UI.Blazor.Components.Common.ExpansionPanel;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Modals.CostBasisReallocationGuideModal;

public partial class CostBasisReallocationGuideModal : ModalParametersBase<CostBasisReallocationGuideModal.Parameters, CostBasisReallocationGuideModal.Result>
{
    private const string HeaderClass = "text-lg font-medium text-gray-950 mt-3 mb-2";
    private const string TextClass = "text-base font-regular text-gray-800";
    private const string SectionClass = "pt-2.5 px-5 pb-4.5";
    private const string SectionHeaderClass = "mb-2.5 mt-3";
    private const string IconClass = "mt-3 mr-2.5 text-primary-400";

    private ExpansionPanel? _aboutExpansionPanel;
    /// <summary>
    /// Starts true; no other panel has an open-state field here.
    /// </summary>
    private bool _aboutPanelExpanded = true;
    private ExpansionPanel? _beforeAllocationExpansionPanel;
    private ExpansionPanel? _afterAllocationExpansionPanel;

    [Parameter]
    public override required Parameters Param { get; set; }

    public override void OnClose()
    {
        // Every close reports a fresh Result that carries no data, since the record has no
        // members.
        SetResult(new Result());
    }

    /// <summary>
    /// Each read builds a new ModalOptions instance.
    /// </summary>
    public static ModalOptions ModalOptions => new()
    {
        Width = "w-full md:w-2/3 lg:w-1/2 2xl:w-1/3",
        HideHeader = true
    };

    /// <summary>
    /// Only true picks the primary background; both false and null fall through to gray.
    /// </summary>
    private static string GetPanelClass(bool? expanded) => expanded == true ? "bg-primary-100 px-4 py-2" : "bg-gray-100 px-4 py-2";

    public record Parameters
    {
    }

    public record Result
    {
    }
}

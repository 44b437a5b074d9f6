/*
 * Shows a "Last Sync Overview" modal whose body is an ImportStatusTable for one import group, with
 * its LastSyncOverview flag set. Closing completes the modal with false and then dispatches a
 * Fluxor ClearImportTokens action for the same group id. Both Param and Dispatcher are required
 * members, which the component framework assigns before any of them is used.
 */
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;

using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.ImportStatus;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.ClearImportTokens;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.LastSyncOverviewModal;

public class LastSyncOverviewModal : ModalParametersBase<LastSyncOverviewModal.Parameters, bool>
{
    #region Default Options
    public static readonly ModalOptions DefaultOptions = new ModalOptions()
    {
        Width = "w-full md:w-1/2 2xl:w-1/3"
    };
    #endregion

    public record Parameters(
        Guid ImportGroupId
    );

    #region Inject
    [Inject]
    public required IDispatcher Dispatcher { get; set; }
    #endregion

    #region Parameters
    [Parameter]
    public override required Parameters Param { get; set; }
    #endregion

    public override void OnClose()
    {
        // The result is false every time, and it is set before the clear action is dispatched.
        SetResult(false);

        // Clear the import tokens
        Dispatcher.Dispatch(new ClearImportTokens(Param.ImportGroupId));
    }

    #region Rendering
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Modal>(0);
        builder.AddComponentParameter(1, "Class", "overflow-y-auto");
        builder.AddAttribute(2, "Header", (RenderFragment)(header =>
        {
            header.AddMarkupContent(3, "Last Sync Overview");
        }));
        builder.AddAttribute(4, "Body", (RenderFragment)(body =>
        {
            body.OpenComponent<ImportStatusTable>(5);
            // The nullable cast changes only the declared type, because Param.ImportGroupId is a
            // plain Guid and never null here.
            body.AddComponentParameter(6, "ImportGroupId", (Guid?)Param.ImportGroupId);
            body.AddComponentParameter(7, "LastSyncOverview", true);
            body.CloseComponent();
        }));
        builder.CloseComponent();
    }
    #endregion
}

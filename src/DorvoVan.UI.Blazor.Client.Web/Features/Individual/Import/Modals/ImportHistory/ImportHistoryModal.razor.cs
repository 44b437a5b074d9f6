/*
 * Shows a modal titled with an account's name followed by " Import History", with an
 * ImportHistoryTable for that account as its body. The account id arrives in Param. The name is
 * read from the Fluxor AccountsState store each time the header renders. Closing through OnClose
 * always completes the modal with true. DefaultOptions holds the width and padding classes a
 * caller can pass when opening it.
 */
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;

using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.ImportHistory.Components;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using System.Collections.Immutable;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.ImportHistory;

public class ImportHistoryModal : ModalParametersBase<ImportHistoryModal.Parameters, bool>
{
    #region Default Options
    public static readonly ModalOptions DefaultOptions = new ModalOptions()
    {
        Width = "w-full sm:w-2/3 xl:w-2/4",
        Padding = "px-0 pt-8 pb-0"
    };
    #endregion

    public record Parameters(
        Guid AccountId
    );

    #region Inject
    [Inject]
    public IState<AccountsState> AccountsState { get; set; } = default!;
    #endregion

    #region Parameters
    [Parameter]
    public override Parameters Param { get; set; } = default!;
    #endregion

    #region Class Properties
    /// <summary>
    /// Looked up on every access, so the header follows the current store contents. It is null when
    /// the id is not in the dictionary.
    /// </summary>
    private Account? Account =>   
            AccountsState.Value.Accounts.GetValueOrDefault(Param.AccountId);
    #endregion

    #region Callbacks
    public override void OnClose()
    {
        // The result is true whenever the modal closes through this callback.
        SetResult(true);
    }
    #endregion

    #region Style Properties
    private string HeaderClass => "px-8";
    private string BodyClass => "w-full overflow-auto max-h-96";
    #endregion

    #region Rendering
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Blazor compares frames across renders by these literal sequence numbers, so keep them
        // constant and unique when adding content.
        builder.OpenComponent<Modal>(0);
        builder.AddComponentParameter(1, "BodyClass", BodyClass);
        builder.AddComponentParameter(2, "HeaderClass", HeaderClass);
        builder.AddAttribute(3, "Header", (RenderFragment)(header =>
        {
            header.OpenElement(4, "h1");
            // A missing account adds null here, so the heading reads only " Import History".
            header.AddContent(5, Account?.Name);
            header.AddContent(6, " Import History");
            header.CloseElement();
        }));
        builder.AddAttribute(7, "Body", (RenderFragment)(body =>
        {
            body.OpenComponent<ImportHistoryTable>(8);
            body.AddComponentParameter(9, "AccountId", Param.AccountId);
            body.CloseComponent();
        }));
        builder.CloseComponent();
    }
    #endregion
}

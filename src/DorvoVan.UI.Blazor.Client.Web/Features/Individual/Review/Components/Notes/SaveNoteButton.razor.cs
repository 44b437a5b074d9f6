/*
 * Gives the save-note button's markup the notes state and its parameters; clicks are not handled
 * here but passed on through the OnClick callback.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components.Notes;

public partial class SaveNoteButton : StatefulComponent
{
    [Inject]
    public required IState<TransactionNotesState> TransactionNotesState { get; set; }

    [Parameter]
    public required EventCallback OnClick { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// String concatenation treats a null Class as empty, so no Class gives " flex" and "w-full"
    /// gives "w-full flex".
    /// </summary>
    private string LoadingIconClasses => Class + " flex";
}

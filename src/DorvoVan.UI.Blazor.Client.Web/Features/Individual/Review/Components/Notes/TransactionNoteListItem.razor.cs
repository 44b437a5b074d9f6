/*
 * Code-behind for one row in the transaction note list. It shows the note's creation time relative
 * to now. It reports a pending delete while the notes state maps this note's id to Loading. It
 * decides whether the current user may modify the note, and deletion dispatches a request carrying
 * the note id and the selected transaction id.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.DeleteTransactionNote;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Models;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using System.Security.Claims;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components.Notes;

public partial class TransactionNoteListItem : StatefulComponent
{
    private Menu? _menu;

    [Inject]
    public required IStateLoader<UserState> UserState { get; set; }

    [Inject]
    public required IUserIdentityResolver UserIdentityResolver { get; set; }

    [Inject]
    public required IState<TransactionNotesState> TransactionNotesState { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Parameter]
    public required TransactionNote Note { get; set; }

    private string CreatedAt => Note.CreatedAt.ToRelativeString(DateTimeOffset.Now);

    /// <summary>
    /// A note absent from the loading map counts as not being deleted.
    /// </summary>
    private bool IsDeleting =>
        TransactionNotesState.Value.TransactionNoteDeletionLoadingValueById.TryGetValue(Note.Id, out var value) &&
        value == LoadingValue.Loading;

    private List<Claim> Claims => UserState.Value.Claims;

    /// <summary>
    /// Users whose role is anything but "agent" may modify any note; an agent may modify only notes
    /// whose author id equals their own user id.
    /// </summary>
    private bool CanModifyNote => 
        UserIdentityResolver.GetUserRole(Claims) != "agent" || Note.AuthorUserId == UserIdentityResolver.GetUserId(Claims);

    /// <summary>
    /// Notes written by the support or admin roles are flagged for separate display.
    /// </summary>
    private bool IsSupport => Note.AuthorUserRole is "support" or "admin";

    private void DeleteNote()
    {
        Dispatcher.Dispatch(new DeleteTransactionNoteRequest()
        {
            TransactionNoteId = Note.Id,
            TransactionId = TransactionNotesState.Value.SelectedTransactionId!.Value
        });
    }
}

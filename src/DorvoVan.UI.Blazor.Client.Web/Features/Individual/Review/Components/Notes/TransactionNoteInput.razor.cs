/*
 * Code-behind for the note entry box under one transaction. It keeps the typed message in a form
 * model and asks JavaScript to resize the input. JavaScript reports the new row count back through
 * UpdateRow, using a .NET object reference created in OnInitialized and released on disposal. On
 * save it builds a create-note action with the body, a role-based author name, the role and a
 * return link, dispatches it through Fluxor and awaits the action's own result task. Only a true
 * result clears the box and scrolls the drawer to the bottom.
 */
using System.Linq.Expressions;
using System.Security.Claims;
using System.Web;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Agent.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.CreateTransactionNote;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Security.Extensions;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components.Notes;

public partial class TransactionNoteInput : StatefulComponent
{
    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required IJSRuntimeService JsRuntimeService { get; set; }

    [Inject]
    public required IState<TransactionNotesState> TransactionNotesState { get; set; }

    [Inject]
    public required IStateLoader<IndividualState> IndividualState { get; set; }

    [Inject]
    public required IUserIdentityResolver UserIdentityResolver { get; set; }

    [Inject]
    public required IStateLoader<UserState> UserState { get; set; }

    [Inject]
    public required IStateLoader<AgentState> AgentState { get; set; }

    [Inject]
    public required NavigationManager Navigator { get; set; }

    /// <summary>
    /// Scroll container supplied by the enclosing drawer; ResetForm hands it to the scrollToBottom
    /// script so a newly added note comes into view.
    /// </summary>
    [CascadingParameter(Name = "DrawerScrollBox")]
    public ElementReference DrawerScrollBox { get; set; }

    [Parameter]
    public required long TransactionId { get; set; }

    private FormModel _model = new();

    private Input? _inputRef;

    /// <summary>
    /// Handed to the adjustRowCount script so it can call UpdateRow; it is created in OnInitialized
    /// and disposed in DisposeAsyncCore.
    /// </summary>
    private DotNetObjectReference<TransactionNoteInput>? _ref;

    private int Rows { get; set; } = 1;

    private const int MaxRows = 5;

    private const int MaxDescriptionLength = 240;

    public record FormModel
    {
        public string Message { get; set; } = "";
    }

    private List<Claim> Claims => UserState.Value.Claims;

    private string? Role => UserIdentityResolver.GetUserRole(Claims);

    /// <summary>
    /// Role "individual" uses the individual's full name, and "agent" uses the agent's. Either
    /// falls back to the email claim when that name is null or empty. Any other role gets a first
    /// name taken from the original email.
    /// </summary>
    private string? GetUserName => Role == "individual"
        ? NameOrEmail(IndividualState.Value.FullName)
        : Role == "agent"
            ? NameOrEmail(AgentState.Value.FullName)
            : GetInternalFirstName;

    /// <summary>
    /// Keeps the text before '@', then the part of that before the first '.', then capitalizes its
    /// first letter.
    /// </summary>
    private string GetInternalFirstName => UserIdentityResolver.GetOriginalEmail(Claims).GetSubstringBeforeDelimiterOrDefault('@').GetSubstringBeforeDelimiterOrDefault('.').CapitalizeFirstLetter();

    /// <summary>
    /// Null when no individual user id is loaded. Otherwise it is an impersonation URL for the
    /// individual whose URL-encoded return URL is a second impersonation URL. That inner URL opens
    /// the tax report with this transaction id and loadNotes set, so the link reopens the notes.
    /// </summary>
    private Uri? TransactionNoteUri => IndividualState.Value.IndividualUserId is null
        ? null
        : new Uri(Navigator.GetImpersonationUrl(
            role: "individual",
            userId: IndividualState.Value.IndividualUserId,
            roleUserId: IndividualState.Value.IndividualId.ToString(),
            returnUrl: HttpUtility.UrlEncode(Navigator.GetImpersonationUrl(
                role: "individual",
                userId: IndividualState.Value.IndividualUserId,
                roleUserId: IndividualState.Value.IndividualId.ToString(),
                feature: Feature.TaxReport,
                returnUrlQueryString: $"?transactionId={TransactionId}&loadNotes={true}"))));

    /// <summary>
    /// Called from JavaScript with the measured row count; values above MaxRows are capped, so 7
    /// becomes 5 and 3 stays 3.
    /// </summary>
    [JSInvokable]
    public void UpdateRow(int rows) => Rows = rows <= MaxRows ? rows : MaxRows;

    private string NameOrEmail(string? name) => string.IsNullOrEmpty(name) ? UserIdentityResolver.GetEmail(Claims) : name;

    private async Task ResetForm()
    {
        _model.Message = "";
        Rows = 1;
        // Scrolls the drawer after clearing, so the list is shown at its end.
        await JsRuntimeService.InvokeVoidAsync("elementRef.scrollToBottom", DrawerScrollBox);
        // Re-renders so the cleared text and the single row appear.
        StateHasChanged();
    }

    private async Task UpdateMessage(string message)
    {
        // Stores the message through Truncate with the 240 limit, then passes the current Rows so
        // the script can compute the new height and call back into UpdateRow.
        _model.Message = message.Truncate(MaxDescriptionLength);
        await JsRuntimeService.InvokeVoidAsync("elementRef.adjustRowCount", _inputRef?._inputElement, _ref, Rows);
    }

    private async Task SaveNote()
    {
        var action = new CreateTransactionNoteRequestAction()
        {
            TransactionId = TransactionId,
            Body = _model.Message,
            AuthorName = GetUserName,
            AuthorUserRole = Role,
            Link = TransactionNoteUri
        };

        Dispatcher.Dispatch(action);

        // The reducer or effect completes this task; a false result leaves the text in place so
        // the user can retry.
        if (await action.Result.Task)
            await ResetForm();
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        _ref = DotNetObjectReference.Create(this);
    }

    protected override ValueTask DisposeAsyncCore(bool disposing)
    {
        // Releases the JavaScript-held reference before the base class disposes.
        _ref?.Dispose();
        return base.DisposeAsyncCore(disposing);
    }
}

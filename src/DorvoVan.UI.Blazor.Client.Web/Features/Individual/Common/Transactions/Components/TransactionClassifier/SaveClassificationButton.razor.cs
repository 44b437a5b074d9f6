/*
 * Renders the primary "Save" button that commits the classification a user has picked but not yet
 * saved for the cascaded transaction. Pending picks live in ClassifyState's
 * UnstagedClassificationsByTransactionId, keyed by transaction Id, and the button stays disabled
 * until that map holds an entry for this transaction. A click dispatches a
 * SaveClassifiedTransactionsAction that carries a TaskCompletionSource and waits for it to be
 * completed. A true result shows a success snackbar, and either outcome is then passed to
 * OnClassificationSave.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Fluxor;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Classify.Actions.SaveClassifiedTransactions;
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionClassifier;

public class SaveClassificationButton : StatefulComponent
{
    [Inject]
    public required IState<ClassifyState> ClassifyState { get; set; }
    
    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required ISnackbarService SnackbarService { get; set; }

    [CascadingParameter(Name = nameof(Transaction))]
    public required Transaction Transaction { get; set; }
    
    /// <summary>
    /// Invoked after every save attempt, with true on success and false otherwise.
    /// </summary>
    [Parameter]
    public EventCallback<bool> OnClassificationSave { get; set; }
    
    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// Uses the numeric Id, which is also the key of the unstaged map.
    /// </summary>
    private long TransactionId => Transaction.Id;

    private bool HasSelectedClassification => ClassifyState.Value.UnstagedClassificationsByTransactionId.ContainsKey(Transaction.Id);

    private bool IsDisabled => !HasSelectedClassification;

    private async Task HandleClick()
    {
        // Indexing throws if no entry exists for this transaction; clicks normally arrive only
        // while the button is enabled, that is, while the entry is present.
        var action = new SaveClassifiedTransactionsAction
        {
            Classification = ClassifyState.Value.UnstagedClassificationsByTransactionId[TransactionId],
            TransactionId = TransactionId,
            Result = new TaskCompletionSource<bool>(),
        };
        
        Dispatcher.Dispatch(action);

        // Resumes only once whatever handles the action sets Result; if nothing ever sets it, this
        // handler never finishes.
        var successful = await action.Result.Task;

        if (successful)
        {
            SnackbarService.Add("One transaction has been classified", DisplayType.Success, true, false);
        }

        // Also raised on failure so the parent can react to either outcome.
        await OnClassificationSave.InvokeAsync(successful);
    }
    
    private string ItemsCenterClass => "flex flex-row items-center justify-center";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Button>(0);
        builder.AddComponentParameter(1, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(2, "Disabled", IsDisabled);
        builder.AddComponentParameter(3, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(4, "Class", Class);
        builder.AddComponentParameter(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClick));
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(contentBuilder =>
        {
            // The loading flag is a single value on ClassifyState and is not keyed by transaction,
            // so every instance of this button shows the loader while any save is loading. In that
            // state a non-breaking space and a HorizontalLoader sit in a centered flex span.
            if (ClassifyState.Value.SaveClassificationRequestLoadingValue == LoadingValue.Loading)
            {
                contentBuilder.OpenElement(7, "span");
                contentBuilder.AddAttribute(8, "class", ItemsCenterClass);
                contentBuilder.AddContent(9, "\u00A0");
                contentBuilder.OpenComponent<HorizontalLoader>(10);
                contentBuilder.CloseComponent();
                contentBuilder.CloseElement();
                return;
            }

            // In any other loading state the plain label is shown.
            contentBuilder.AddMarkupContent(11, "<span>Save</span>");
        }));
        builder.CloseComponent();
    }
}

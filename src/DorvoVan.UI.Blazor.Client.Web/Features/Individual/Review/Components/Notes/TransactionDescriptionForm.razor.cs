/*
 * Edits one transaction's description in a local form model that is reloaded from the details
 * state whenever TransactionId changes. Input is capped at the length limit, and saving is allowed
 * only when no save is running and the text differs from the stored description.
 */
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components.Notes;

public partial class TransactionDescriptionForm : StatefulComponent
{
    private const int MaxDescriptionLength = 240;

    [Inject]
    public required IState<TransactionDetailsState> TransactionDetailsState { get; init; }

    [Inject]
    public required IState<TransactionNotesState> TransactionNotesState { get; set; }
    
    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required ISnackbarService SnackbarService { get; set; }
    
    [Parameter]
    public long TransactionId { get; set; }

    /// <summary>
    /// With a stored description of "Lunch", typing "Lunch" again keeps the button disabled.
    /// </summary>
    private bool SaveButtonDisabled =>
        TransactionNotesState.Value.TransactionDescriptionLoadingValue == LoadingValue.Loading ||
        _model.Description == TransactionDetailsState.Value.GetTransaction(TransactionId).Description;

    private bool FormSaving => TransactionNotesState.Value.TransactionDescriptionLoadingValue == LoadingValue.Loading;

    private TransactionDescriptionForm.FormModel _model = new();

    /// <summary>
    /// Each input passes through Truncate with MaxDescriptionLength before it reaches the model.
    /// </summary>
    private void SetDescription(string description) => _model.Description = description.Truncate(MaxDescriptionLength);

    public override async Task SetParametersAsync(ParameterView parameters)
    {
        // The comparison runs before base applies the parameters, while TransactionId still holds
        // the previous value, so a rerender with the same id keeps unsaved edits.
        if (parameters.TryGetValue("TransactionId", out long transactionId) && transactionId != TransactionId)
        {
            var transaction = TransactionDetailsState.Value.GetTransaction(transactionId);

            _model = new TransactionDescriptionForm.FormModel()
            {
                Description = transaction.Description ?? ""
            };
        }
        
        await base.SetParametersAsync(parameters);
    }

    public record FormModel
    {
        public string Description { get; set; } = "";
    }
}

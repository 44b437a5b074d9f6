/*
 * Marks note creation as Loading as soon as a creation request is dispatched, before the effect's
 * API call. Success or failure later sets it to Loaded.
 */
using DorvoVan.UI.State.Features.Individual.Review.Notes.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.CreateTransactionNote;

public class CreateTransactionNoteRequestReducer : Reducer<TransactionNotesState, CreateTransactionNoteRequestAction>
{
    public override TransactionNotesState Reduce(TransactionNotesState state, CreateTransactionNoteRequestAction action)
    {
        return state with { TransactionNoteCreationLoadingValue = LoadingValue.Loading };
    }
}

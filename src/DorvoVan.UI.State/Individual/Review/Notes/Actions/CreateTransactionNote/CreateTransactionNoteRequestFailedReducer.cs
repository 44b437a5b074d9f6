/*
 * On a failed creation request, sets the creation loading value back to Loaded, the same value
 * that success sets, and leaves the notes lists untouched.
 */
using DorvoVan.UI.State.Features.Individual.Review.Notes.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.CreateTransactionNote;

public class CreateTransactionNoteRequestFailedReducer : Reducer<TransactionNotesState, CreateTransactionNoteRequestFailed>
{
    public override TransactionNotesState Reduce(TransactionNotesState state, CreateTransactionNoteRequestFailed action)
    {
        return state with { TransactionNoteCreationLoadingValue = LoadingValue.Loaded };
    }
}

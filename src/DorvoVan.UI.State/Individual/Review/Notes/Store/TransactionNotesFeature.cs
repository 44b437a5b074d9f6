/*
 * Registers the transaction notes state slice under a fixed name, starting from a default empty
 * state.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Store;

public class TransactionNotesFeature : Feature<TransactionNotesState>
{
    public override string GetName() => "Individual - Review - Notes";

    protected override TransactionNotesState GetInitialState() => new();
}

/*
 * Converts service-client transaction notes into the client-side note model, copying body, id,
 * author fields and creation time. The conversion is one-way: turning a local note back into a
 * client note is unsupported and throws.
 */
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Models;
using TransactionNoteModel = DorvoVan.UI.State.Features.Individual.Review.Notes.Models.TransactionNote;
using TransactionNoteClient = DorvoVan.UI.API.Clients.TransactionsService.TransactionNote;

namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Adapters;

public class TransactionNoteAdapter : IAdapter<TransactionNoteModel, TransactionNoteClient>
{
    public TransactionNoteModel ToLocal(TransactionNoteClient remote)
    {
        var note = new TransactionNoteModel
        {
            Body = remote.Body,
            Id = remote.Id,
            AuthorName = remote.AuthorName,
            AuthorUserRole = remote.DisplayInfo,
            AuthorUserId = remote.AuthorUserId,
            CreatedAt = remote.Created
        };

        return note;
    }

    public TransactionNoteClient ToRemote(TransactionNoteModel local)
    {
        // Always throws, so callers must never send local notes back through this adapter.
        throw new NotSupportedException();
    }
}

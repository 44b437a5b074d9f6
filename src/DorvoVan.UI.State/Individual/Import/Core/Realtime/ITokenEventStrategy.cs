/*
 * Picks a token-updated handler for an import state, which may be null.
 */
using DorvoVan.Messaging.TransactionsService.Enums;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Realtime;

public interface ITokenEventStrategy
{
    ITokenUpdatedHandler Resolve(ImportState? state);
}

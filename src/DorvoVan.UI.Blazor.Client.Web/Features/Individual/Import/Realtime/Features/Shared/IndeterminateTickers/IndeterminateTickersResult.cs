/*
 * Modal outcome; OnClose sets Cancelled true with a null Value, so check Cancelled first.
 */
using DorvoVan.Messaging.TransactionsService.Features.Import.Shared.IndeterminateTickers;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features.Shared.IndeterminateTickers
{
    public record IndeterminateTickersResult(Result Value, bool Cancelled = false);
}

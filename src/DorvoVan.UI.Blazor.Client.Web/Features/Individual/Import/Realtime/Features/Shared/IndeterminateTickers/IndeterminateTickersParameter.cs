/*
 * Input for IndeterminateTickersModal: the deserialized Context plus AllowSkip, which the modal
 * forwards to its form.
 */
using DorvoVan.Messaging.TransactionsService.Features.Import.Shared.IndeterminateTickers;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features.Shared.IndeterminateTickers
{
    public record IndeterminateTickersParameter
    {
        public Context Context { get; set; } = null!;
        public bool AllowSkip { get; set; }
    }
}

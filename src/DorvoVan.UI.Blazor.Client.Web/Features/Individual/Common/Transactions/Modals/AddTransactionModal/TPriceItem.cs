/*
 * Historical price row whose Amount stays as text until the adapter parses it.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal
{
    public record TPriceItem
    {
        public string Asset { get; set; }
        public string Amount { get; set; }
        public int Source { get; set; }
    }
}

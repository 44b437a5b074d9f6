/*
 * Holds one FAQ entry: a header line and its answer text, both defaulting to empty.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.TaxReturnModal;

internal class Question
{
    public string Header { get; init; } = string.Empty;
    public string Body { get; init; } = string.Empty;
}

/*
 * Request record carrying only the year for which billing tier progress is loaded.
 */
namespace DorvoVan.UI.State.Features.Individual.Billing.Actions.LoadBillingTierProgress;

public record LoadBillingTierProgressActionRequest(int Year);

/*
 * Billing status with two values. Pending, the zero value, is the default.
 */
namespace DorvoVan.UI.State.Features.Individual.Billing.Enums;

public enum BillingStatusEnum
{
  Pending,
  Paid
}

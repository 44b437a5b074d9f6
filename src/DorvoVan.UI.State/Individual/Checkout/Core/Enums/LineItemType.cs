/*
 * Kinds of checkout line item: pending or past purchase, discount and add-on.
 */
namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Enums;

public enum LineItemType
{
  PendingPurchase,
  PastPurchase,
  Discount,
  AddOn
}

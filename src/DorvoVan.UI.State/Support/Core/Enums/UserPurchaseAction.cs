/*
 * Support actions on a purchase: void it or credit it.
 */
namespace DorvoVan.UI.State.Features.Support.Core.Enums;

public enum UserPurchaseAction
{
	Void,
	Credit
}

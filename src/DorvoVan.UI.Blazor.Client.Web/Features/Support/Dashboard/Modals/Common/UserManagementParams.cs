/*
 * Init-only settings passed into the user-management modals, set with an object initializer; the
 * confirm button style defaults to Primary.
 */
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.Common;

public class UserManagementParams
{
	public string   EmailAddress      { get; init; }
	public DisplayType ConfirmButtonType { get; init; } = DisplayType.Primary;
	public string      Title             { get; init; }
	public string      Description       { get; init; }
	public string      ConfirmButtonTitle  { get; init; }
}

using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual.Header.Menus;

/// <summary>
/// Represents the support menu component.
/// </summary>
public partial class SupportMenu
{
	private Menu MenuRef = null!;

	/// <summary>
	/// Gets or sets the navigation manager.
	/// </summary>
	[Inject]
	public NavigationManager Navigator { get; set; } = null!;
}

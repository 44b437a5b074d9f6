/*
 * Takes the platform note that a parent supplies for the import modal to display.
 */
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components
{
    public partial class ImportModalNote : ComponentBase
	{
		[Parameter]
		public PlatformNote Note { get; set; }
	}
}

/*
 * Inputs for an empty-state view: the message to display and whether to offer the add-account
 * button.
 */
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components
{
    public partial class EmptyState : ComponentBase
	{
		[Parameter]
		public string Message { get; set; }

		[Parameter]
		public bool ShowAddAccountButton { get; set; }
	}
}

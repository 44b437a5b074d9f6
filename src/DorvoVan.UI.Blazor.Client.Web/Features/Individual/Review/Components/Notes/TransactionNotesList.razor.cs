/*
 * Renders the given notes and, after the first render only, asks JavaScript to scroll the cascaded
 * drawer scroll box to its bottom.
 */
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Models;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components.Notes;

public partial class TransactionNotesList : ComponentBase
{
	[Inject]
	public required IJSRuntimeService JsRuntimeService { get; set; }

	[CascadingParameter(Name = "DrawerScrollBox")]
	public ElementReference DrawerScrollBox { get; set; }

	[Parameter]
	public required IEnumerable<TransactionNote> Notes { get; set; }

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		await base.OnAfterRenderAsync(firstRender);

		// Later re-renders, such as ones caused by new Notes, do not scroll again.
		if (firstRender)
		{
			await JsRuntimeService.InvokeVoidAsync("elementRef.scrollToBottom", DrawerScrollBox);
		}
	}
}

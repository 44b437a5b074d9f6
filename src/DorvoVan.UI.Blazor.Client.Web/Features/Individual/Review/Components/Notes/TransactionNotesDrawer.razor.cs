/*
 * Drives a notes drawer from the notes store: the selected transaction id decides whether it is
 * open and which notes it lists. When the drawer reports closing, HandleOpenChanged dispatches a
 * cleared selection, which makes Open false. SetIntercomVisibility follows the drawer: it is set
 * from Open after the first render, from each open change, and to false on disposal.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Drawer;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.SetSelectedTransactionId;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Models;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components.Notes;

public partial class TransactionNotesDrawer : StatefulComponent
{
	[Inject]
	public required IState<TransactionNotesState> TransactionNotesState { get; init; }

	[Inject]
	public required IDispatcher Dispatcher { get; set; }

	[Inject]
	public required IJSRuntimeService JsRuntimeService { get; set; }

	[Parameter]
	public required string Width { get; set; }

	private long? SelectedTransactionId => TransactionNotesState.Value.SelectedTransactionId;

	/// <summary>
	/// The drawer is open while a transaction is selected; closing it clears the selection.
	/// </summary>
	private bool Open => SelectedTransactionId is not null;
	private IImmutableList<TransactionNote> Notes => TransactionNotesState.Value.GetNotesForTransactionId(SelectedTransactionId);

	private async Task HandleOpenChanged(bool isOpen)
	{
		// Only a close changes store state; a report of opening leaves the selection as it is.
		if (isOpen is false)
		{
			Dispatcher.Dispatch(new SetSelectedTransactionIdAction { TransactionId = null });
		}

		await JsRuntimeService.SetIntercomVisibility(isOpen);
	}

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		await base.OnAfterRenderAsync(firstRender);

		if (firstRender)
		{
			// Syncing after the first render covers a transaction that is already selected when
			// the component appears.
			await JsRuntimeService.SetIntercomVisibility(Open);
		}
	}

	protected override async ValueTask DisposeAsyncCore(bool disposing)
	{
		// Forced to false on disposal whatever Open is, so the visibility is not left as the last
		// drawer state set it.
		await JsRuntimeService.SetIntercomVisibility(false);

		await base.DisposeAsyncCore(disposing);
	}
}

/*
 * Narrows the transaction list to deposits and brings it into view. It builds a load request from
 * the current transaction-warnings state and dispatches it through Fluxor. It then waits for the
 * request's own completion task before scrolling, so the scroll happens only after the load has
 * finished.
 */
using System.Collections.Immutable;
using DorvoVan.TransactionModel;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingCostBasisWarningTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using DorvoVan.UI.Blazor.Client.Web.Common;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Classifications = DorvoVan.TransactionModel.Classifications;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.WarningsCardContents;

public partial class ReviewDepositsWarningContent : WarningCardContentBase
{
	[Inject] public required IDispatcher Dispatcher { get; set; }
	[Inject] public required IStateLoader<AccountsState> AccountsState { get; set; }
	[Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
	[Inject] public required IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; }
	[Inject] public required IJSRuntimeService JSRuntime { get; set; }

	/// <summary>
	/// Reloads from the first page using the current page size, query id, asset filter and sort
	/// direction. It replaces the other filters with deposits only and not-ignored only.
	/// </summary>
	private async Task FilterTransactions()
	{
		// Only the asset filter is carried over from the existing filters. Any other filter the
		// user had set is dropped from this request.
		var requestAction = new LoadMissingCostBasisWarningTransactionsActionRequest(IndividualState.Value.IndividualId)
		{
			ClientPaginationDetails = new ClientPaginationDetails
			{
				PageItemLimit = TransactionWarningsState.Value.PageSize,
				PageNumbers = new[] { 1 },
				QueryId = TransactionWarningsState.Value.ServerPaginationDetails?.QueryId,
			},
			TransactionFilters = new TransactionFilters
			{
				Assets = TransactionWarningsState.Value.TransactionFilters?.Assets,
				Classifications = new FilterItemMultiValue<Classification>
				{
					FieldName = nameof(DorvoVan.UI.State.Features.Individual.Transactions.Models.TransactionFilters.Classifications),
					Values = new List<Classification> { Classifications.Deposit }.ToImmutableHashSet()
				},
				NotIgnored = new FilterItemSingleValue<bool?>
				{
					FieldName = nameof(DorvoVan.UI.State.Features.Individual.Transactions.Models.TransactionFilters.NotIgnored),
					Value = true
				}
			},
			SortDirection = TransactionWarningsState.Value.SortDirection
		};

		// The request is dispatched first, and the await on its Result task then holds the method
		// until the load signals completion.
		Dispatcher.Dispatch(requestAction);
		await requestAction.Result.Task;

		// Runs only after the awaited load, so the scroll targets the transactionsWrapper element
		// once the new results have been requested and completed.
		await JSRuntime.ScrollIntoView("transactionsWrapper", true);
	}
}

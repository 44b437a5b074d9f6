/*
 * Decides whether review or review-warnings filters are active and, on "clear all", resets the
 * query for the active tab. Both branches dispatch a query that keeps only not-ignored
 * transactions, sorted ascending. The warnings branch also limits the query to the distinct
 * transaction ids held in the transaction warnings state. The property and handler read three
 * injected state loaders, and the dispatched actions change the query through the Fluxor store.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Client.Web.Common.Transactions;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Review.Core.Actions.SetReviewQuery;
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Features.Individual.Review.Enums;
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Actions.SetReviewWarningsQuery;
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components;

public partial class EmptyReportStateComponent : ComponentBase
{
    [Inject]
    public NavigationManager Navigator { get; set; } = null!;

    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;
    
    [Inject]
    public IStateLoader<ReviewState> ReviewState { get; set; } = null!;
    
    [Inject]
    public IStateLoader<ReviewWarningsState> ReviewWarningsState { get; set; } = null!;
    
    [Inject]
    public IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; } = null!;
    
    [Parameter]
    public ReviewTab ActiveReviewTab { get; set; }
    
    /// <summary>
    /// True if either the review filters or the review-warnings filters report an active filter; a
    /// null filter object counts as inactive because of the "== true" comparison.
    /// </summary>
    private bool HasActiveFilters => ReviewState.Value.TransactionFilters?.HasActiveFilter == true
                                     || ReviewWarningsState.Value.TransactionFilters?.HasActiveFilter == true;
    
    private void HandleClearAll()
    {
        // Any tab other than AllTransactions is handled as the warnings tab.
        if (ActiveReviewTab == ReviewTab.AllTransactions)
        {
            Dispatcher.Dispatch(new SetReviewQueryAction
            {
                TransactionFilters = new TransactionFilters
                {
                    NotIgnored = new FilterItemSingleValue<bool?>
                    {
                        FieldName = nameof(TransactionFilters.NotIgnored),
                        Value = true,
                    }
                },
                SortDirection = SortDirection.Ascending,
            });
        }
        else
        {
            // The warnings query keeps the TransactionIds filter set to the current DistinctIds,
            // so clearing filters still limits the list to warned transactions.
            Dispatcher.Dispatch(new SetReviewWarningsQueryAction()
            {
                TransactionFilters = new TransactionFilters
                {
                    NotIgnored = new FilterItemSingleValue<bool?>
                    {
                        FieldName = nameof(TransactionFilters.NotIgnored),
                        Value = true,
                    },
                    TransactionIds = new FilterItemMultiValue<long>()
                    {
                        Values = TransactionWarningsState.Value.DistinctIds,
                    },
                },
                SortDirection = SortDirection.Ascending,
            });
        }
    }
    
}

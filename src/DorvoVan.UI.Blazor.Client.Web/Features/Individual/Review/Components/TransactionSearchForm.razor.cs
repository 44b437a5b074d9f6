/*
 * Renders a transaction hash search box inside an EditForm and looks the hash up through the
 * transactions service for the current individual. A hit is passed to the parent through
 * OnTransactionFound and clears the box. A miss shows a warning snackbar, and ApiException is
 * handed to the shared error handler. OnInitialized must create the model and edit context before
 * the first render, since BuildRenderTree reads both.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components;

public class TransactionSearchForm: StatefulComponent
{
    [Inject]
    public IStateLoader<IndividualState> IndividualState { get; set; } = null!;

    [Inject]
    public TransactionsServiceClient TransactionsServiceClient { get; set; } = null!;

    [Inject]
    public IStateLoader<ReviewState> ReviewState { get; set; } = null!;

    [Inject]
    public ISnackbarService SnackbarService { get; set; } = null!;

    [Inject]
    public IApiRequestErrorHandler ApiRequestErrorHandler { get; set; } = null!;

    [Parameter]
    public string? Class { get; set; }
    
    [Parameter]
    public EventCallback<long> OnTransactionFound { get; set; }

    /// <summary>
    /// Bound to _model in OnInitialized; the EditForm is given this context instead of a Model
    /// parameter.
    /// </summary>
    private EditContext _context = null!;
    private Model _model = null!; 

    /// <summary>
    /// With an empty box the input receives null as its button text; once any text is typed it
    /// receives "Search".
    /// </summary>
    private string? ButtonSearchText => string.IsNullOrEmpty(_model.TransactionHash) ? null : "Search";
    /// <summary>
    /// True only while the review state is loading and a hash has been typed; an empty box is never
    /// disabled by this.
    /// </summary>
    private bool Disabled => ReviewState.Value.LoadingValue == LoadingValue.Loading 
                             && !string.IsNullOrEmpty(_model.TransactionHash);

    private async Task BeginSearch()
    {
        // An empty hash ends the search without any service call or message.
        if (string.IsNullOrEmpty(_model.TransactionHash))
            return;
        try
        {
            
            // The hash is lowercased and a single page of size 1 is requested, so at most the
            // first match is used.
            var transactionSearchResults = await TransactionsServiceClient.SearchTransactionsAsync(
                IndividualState.Value.IndividualId, new SearchTransactionsQuery
                {
                    TransactionExternalIdentifiers = [_model.TransactionHash.ToLower()],
                    PageStart = 1,
                    PageEnd = 1,
                    PageSize = 1,
                });

            // Yields null both for an empty result list and when nothing is found, which the next
            // branch treats as no match.
            var transactionId = transactionSearchResults.TransactionsList.FirstOrDefault()?.Transaction.Id;

            if (transactionId is null)
            {
                SnackbarService.Add("No transaction found", DisplayType.Warning);
                return ;
            }

            await OnTransactionFound.InvokeAsync(transactionId.Value);
            // Cleared only after the parent callback completes, so a failure in that callback
            // leaves the typed hash in place.
            _model.TransactionHash = string.Empty;
        }
        catch (ApiException ex)
        {
            // Only ApiException is caught; other exceptions propagate to the caller of the click
            // handler.
            await ApiRequestErrorHandler.TryHandleError(ex);
        }
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        // Model and context are created together so the context always tracks the current model
        // instance.
        _model = new(); 
        _context = new(_model);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(0);
        builder.AddComponentParameter(1, nameof(EditForm.EditContext), _context);
        // The EditContext argument is ignored; the fragment reuses RenderSearchInput, which reads
        // _context's model through _model directly.
        builder.AddAttribute(2, nameof(EditForm.ChildContent), (RenderFragment<EditContext>)(_ => RenderSearchInput));
        builder.CloseComponent();
    }

    /// <summary>
    /// Sequence numbers continue from 3 so they do not overlap those used in BuildRenderTree.
    /// </summary>
    private void RenderSearchInput(RenderTreeBuilder builder)
    {
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "flex items-center");

        builder.OpenComponent<Input>(5);
        builder.AddComponentParameter(6, "OuterClass", Class);
        builder.AddComponentParameter(7, "Placeholder", "Search by transaction hash...");
        builder.AddComponentParameter(8, "Icon", (IconType?)IconType.Search);
        builder.AddComponentParameter(9, "Size", (Size?)Size.Medium);
        builder.AddComponentParameter(10, "ButtonText", ButtonSearchText);
        // Bound to this component, so the component re-renders after the search finishes and
        // ButtonSearchText and Disabled are recomputed.
        builder.AddComponentParameter(11, "ButtonOnClick", EventCallback.Factory.Create<MouseEventArgs>(this, BeginSearch));
        builder.AddComponentParameter(12, "Disabled", Disabled);
        builder.AddComponentParameter(13, "Borderless", true);
        builder.AddComponentParameter(14, "Value", _model.TransactionHash);
        // Writes every change back into the model so BeginSearch sees the current text.
        builder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) =>
        {
            _model.TransactionHash = value;
        }));
        // Supplies the field expression alongside Value and ValueChanged, the trio Blazor form
        // inputs use for binding within the EditContext.
        builder.AddComponentParameter(16, "ValueExpression", (Expression<Func<string>>)(() => _model.TransactionHash));
        builder.CloseComponent();

        builder.CloseElement();
    }

    public class Model
    {
        public string TransactionHash { get; set; } = string.Empty;
    }
}

/*
 * A Blazor component that renders the text for an unmapped-transactions warning card, naming the
 * affected account, with an in-page link and an external help link. The in-page link dispatches a
 * Fluxor request that reloads the transaction list filtered to that account's uncategorized,
 * non-ignored transactions. It then waits for the load to finish and scrolls the list into view.
 * Paging, asset filter and sort order are carried over from the current TransactionWarningsState,
 * so only the account and classification filters change.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Warnings;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingCostBasisWarningTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using DorvoVan.TransactionModel;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ClientWebCommonComponents = DorvoVan.UI.Blazor.Client.Web.Common.Components;
using IconComponent = DorvoVan.UI.Blazor.Components.Common.Icon.Icon;
using StateAbstractions = DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.WarningsCardContents;

/// <summary>
/// Handles only warnings of type UnmappedTransactionsWarning; with any other warning it still
/// renders, but the account name is blank and the account filter is built from a null id.
/// </summary>
public class UnmappedTransactionsContent : WarningCardContentBase
{
    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required IStateLoader<AccountsState> AccountsState { get; set; }

    [Inject]
    public required IStateLoader<IndividualState> IndividualState { get; set; }

    [Inject]
    public required IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; }

    [Inject]
    public required IJSRuntimeService JSRuntime { get; set; }

    /// <summary>
    /// The as-cast gives null for any other warning type instead of throwing, and that null carries
    /// through PlatformAccountId and Account.
    /// </summary>
    private UnmappedTransactionsWarning? UnmappedTransactionsWarning => Warning as UnmappedTransactionsWarning;

    private Guid? PlatformAccountId => UnmappedTransactionsWarning?.PlatformAccountId;

    /// <summary>
    /// ContainsKey is checked before indexing so that an id not (yet) in the loaded accounts gives
    /// null rather than a KeyNotFoundException.
    /// </summary>
    private Account? Account => PlatformAccountId is not null && AccountsState.Value.Accounts.ContainsKey(PlatformAccountId.Value)
        ? AccountsState.Value.Accounts[PlatformAccountId.Value]
        : null;

    /// <summary>
    /// Click handler for "Click Here": it builds the filtered load request, dispatches it, and
    /// scrolls only once the request's Result task completes.
    /// </summary>
    private async Task FilterTransactions()
    {
        // The page is reset to 1 while the page size, QueryId and sort direction are reused, so
        // the reloaded list keeps its paging settings. Classification is fixed to Unknown and
        // NotIgnored to true, which leaves only uncategorized transactions that are still counted.
        var action = new LoadMissingCostBasisWarningTransactionsActionRequest(IndividualState.Value.IndividualId)
        {
            ClientPaginationDetails = new ClientPaginationDetails
            {
                PageItemLimit = TransactionWarningsState.Value.PageSize,
                PageNumbers = [1],
                QueryId = TransactionWarningsState.Value.ServerPaginationDetails?.QueryId,
            },
            TransactionFilters = new TransactionFilters
            {
                Assets = TransactionWarningsState.Value.TransactionFilters?.Assets,
                Accounts = new FilterItemMultiValue<Guid>
                {
                    FieldName = "Accounts",
                    Values = AccountsState.Value.GetAssociatedAccountIds(PlatformAccountId).ToImmutableHashSet(),
                },
                Classifications = new FilterItemMultiValue<Classification>
                {
                    FieldName = "Classifications",
                    Values = new List<Classification>
                    {
                        Classifications.Unknown,
                    }.ToImmutableHashSet(),
                },
                NotIgnored = new FilterItemSingleValue<bool?>
                {
                    FieldName = "NotIgnored",
                    Value = true,
                },
            },
            SortDirection = TransactionWarningsState.Value.SortDirection,
        };

        // Dispatch returns at once; the request object's Result task is the only signal of when
        // the load has finished.
        Dispatcher.Dispatch(action);

        // Awaiting first means the scroll targets a list that is already refreshed; if this task
        // faults, the exception escapes here and the scroll is skipped.
        await action.Result.Task;
        await JSRuntime.ScrollIntoView("transactionsWrapper", true);
    }

    /// <summary>
    /// The render tree is written by hand, so sequence numbers must stay constant literals that
    /// increase in source order, or Blazor's diffing will mismatch frames.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<WarningContent>(0);
        // Warning and AssetId are passed through unchanged to WarningContent, and the text below
        // becomes its ChildContent.
        builder.AddComponentParameter(1, "Warning", Warning);
        builder.AddComponentParameter(2, "AssetId", AssetId);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(contentBuilder =>
        {
            contentBuilder.AddMarkupContent(4, "\n    You have uncategorized transactions from your ");
            contentBuilder.OpenElement(5, "span");
            contentBuilder.AddAttribute(6, "class", "font-semibold");
            // If Account is null, a null name is added and the bold span renders empty.
            contentBuilder.AddContent(7, Account?.Name);
            contentBuilder.CloseElement();
            contentBuilder.AddMarkupContent(8, " import. To avoid missing cost basis, map these transactions into their appropriate types.\n    ");

            contentBuilder.OpenComponent<TextLink>(9);
            // Passing this as the receiver makes the component re-render after FilterTransactions
            // completes, and the Func<Task> overload discards the MouseEventArgs.
            contentBuilder.AddComponentParameter(10, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(FilterTransactions)));
            contentBuilder.AddComponentParameter(11, "Class", "border-none inline-block");
            contentBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(linkBuilder =>
            {
                linkBuilder.AddMarkupContent(13, "\n        Click Here\n    ");
            }));
            contentBuilder.CloseComponent();

            contentBuilder.AddMarkupContent(14, "\n    to view the relevant transactions or check out our\n    ");

            contentBuilder.OpenComponent<TextLink>(15);
            contentBuilder.AddComponentParameter(16, "Href", "https://help.example/en/articles/6110498-how-to-classify-unmapped-transactions");
            // Target.Blank opens the help article outside the app, so the current page state is
            // kept.
            contentBuilder.AddComponentParameter(17, "Target", Target.Blank);
            contentBuilder.AddComponentParameter(18, "Class", "inline-block");
            contentBuilder.AddAttribute(19, "ChildContent", (RenderFragment)(linkBuilder =>
            {
                linkBuilder.OpenElement(20, "div");
                linkBuilder.AddAttribute(21, "class", "flex items-center");
                linkBuilder.AddMarkupContent(22, "\n            help guide\n            ");
                linkBuilder.OpenComponent<IconComponent>(23);
                linkBuilder.AddComponentParameter(24, "Type", IconType.ExternalLink);
                linkBuilder.AddComponentParameter(25, "Size", (Size?)Size.Small);
                linkBuilder.AddComponentParameter(26, "Class", "ml-1");
                linkBuilder.CloseComponent();
                linkBuilder.CloseElement();
            }));
            contentBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}

/// <summary>
/// Shared base for warning card contents; it supplies the two parameters that each content
/// receives, and subclasses cast Warning to their own type.
/// </summary>
public abstract class WarningCardContentBase : ClientWebCommonComponents.StatefulComponent
{
    /// <summary>
    /// Typed as the IWarning interface so that one parameter can carry any warning kind.
    /// </summary>
    [Parameter]
    public required StateAbstractions.IWarning Warning { get; set; }

    [Parameter]
    public required string AssetId { get; set; }
}

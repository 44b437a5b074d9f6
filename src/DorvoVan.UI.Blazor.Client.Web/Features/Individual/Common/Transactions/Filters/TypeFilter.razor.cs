/*
 * Code-behind for a filter that lists transaction classifications the user can toggle. The options
 * are the classifications in the loaded filter data state, followed by any selected
 * classifications that state lacks, so a current selection stays listed. A separate view narrows
 * the loaded classifications to a fixed known set, built from the known incoming and outgoing
 * lists plus four extra classifications.
 */
using System.Collections.Immutable;
using DorvoVan.TransactionModel;
using static DorvoVan.TransactionModel.Classifications;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;

public partial class TypeFilter : TypeFilterBase<Classification>
{
    [Inject] public required IStateLoader<TransactionsFilterDataState> TransactionsFilterDataState { get; set; }
    
    [Parameter] public IImmutableSet<Classification>? SelectedClassifications { get; set; }

    [Parameter] public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// Classifications that are known to the system.
    /// Well formed, and used widely.
    /// </summary>
    private List<Classification> _knownClassifications = new List<Classification>()
        .Concat(KnownIncomingTransactions.Values)
        .Concat(KnownOutgoingTransactions.Values)
        .Append(Classifications.AddLiquidity)
        .Append(Classifications.RemoveLiquidity)
        .Append(Classifications.Mint)
        .Append(Classifications.CompositeSwap)
        .ToList();

    /// <summary>
    /// Keeps the order of the loaded state and checks each item against the list with Contains,
    /// which is a linear scan.
    /// </summary>
    private IImmutableList<Classification> KnownUserTransactions => TransactionsFilterDataState.Value.Classifications
        .Where(c => _knownClassifications.Contains(c)).ToImmutableList();


    /// <summary>
    /// Used to display custom classifications that have not been fetched from the server,
    /// or custom classifications that the user does not have transactions for.
    /// </summary>
    private IImmutableList<Classification> NotKnownSelectedClassifications =>
        SelectedClassifications?.Except(TransactionsFilterDataState.Value.Classifications).ToImmutableList() ??
        ImmutableList<Classification>.Empty;

    /// <summary>
    /// Loaded classifications come first and then the extra selected ones, with no duplicates
    /// between them. For example, loaded {A, B} and selected {B, C} give [A, B, C].
    /// </summary>
    private IImmutableList<Classification> ClassificationOptions =>
        TransactionsFilterDataState.Value.Classifications
            .Concat(NotKnownSelectedClassifications)
            .ToImmutableList();
    /// <summary>
    /// Defaults to 8.
    /// </summary>
    [Parameter] public int LoadingPlaceholderCount { get; set; } = 8;
}

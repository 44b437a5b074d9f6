/*
 * Code-behind for a tax-year filter. It reads years from the injected filter data state, takes the
 * currently selected years from the parent, and reports each toggled year back through a callback,
 * leaving the selection itself to the parent.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;

public partial class YearFilter: StatefulComponent
{
    [Inject] public IStateLoader<TransactionsFilterDataState> TransactionsState { get; set; } = null!;
    
    /// <summary>
    /// May be null, for example when no selection has been passed in.
    /// </summary>
    [Parameter] public IImmutableSet<int>? SelectedTaxYears { get; set; }
    
    /// <summary>
    /// Callback that is called when the user toggles a year.
    /// </summary>
    [Parameter] public EventCallback<int> OnToggled { get; set; }
}

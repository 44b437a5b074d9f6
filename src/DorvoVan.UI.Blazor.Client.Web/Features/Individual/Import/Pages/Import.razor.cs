/*
 * Blazor page at /individual/import, shown in the individual layout, that starts import-token
 * loading and exposes the account chosen for import. On initialization it dispatches a Fluxor
 * request to load import tokens. SelectedAccount resolves the import store's selected account id
 * against the loaded accounts map on every read. The alias TransactionImportState keeps the
 * messaging enum apart from the store's ImportState type.
 */
using TransactionImportState = DorvoVan.Messaging.TransactionsService.Enums.ImportState;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportTokens;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Pages;

[Route("/individual/import")]
[Layout(typeof(IndividualLayout))]
public partial class Import : StatefulComponent {
    [Inject] public required IStateLoader<AccountsState> AccountsState { get; set; }
    /// <summary>
    /// Fluxor state: each read of Value gives the store's current snapshot, so SelectedAccount
    /// follows the latest selection.
    /// </summary>
    [Inject] public required IState<ImportState> ImportState { get; set; }
    [Inject] public required IStateLoader<UI.State.Features.Global.Platforms.Store.PlatformsState> PlatformState { get; set; }
    [Inject] public required IRouting Routing { get; set; }
    [Inject] public required IDispatcher Dispatcher { get; set; }
    
    
    /// <summary>
    /// Bound from the query-string keys matching these property names, and null when a key is
    /// absent.
    /// </summary>
    [Parameter, SupplyParameterFromQuery] public string? AccountId { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? Partner { get; set; }

    private Account? SelectedAccount {
        get {
            // Checks the key first, because the indexer would throw when the selected id is stale
            // or the accounts have not loaded yet.
            if (!ImportState.Value.SelectedAccountId.HasValue || !AccountsState.Value.Accounts.ContainsKey(ImportState.Value.SelectedAccountId.Value)) {
                return null;
            }
            return AccountsState.Value.Accounts[ImportState.Value.SelectedAccountId.Value];
        }
    }

    /// <summary>
    /// Runs once per component instance; the loaded tokens arrive through the store, not as a
    /// return value.
    /// </summary>
    protected override void OnInitialized() {
        base.OnInitialized();
        
        // Requests tokens only for the Automatic import state. Other import states are not loaded
        // on this page.
        Dispatcher.Dispatch(new LoadImportTokensActionRequest {
            ImportStatesToHandle = new List<TransactionImportState> {
                TransactionImportState.Automatic,
            }
        });
    }
}

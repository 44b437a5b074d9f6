/*
 * Runs the Voyager import page at /individual/import/voyager. After the first render it dispatches
 * a consent-status request and awaits its Result task, showing the consent modal when that yields
 * false. The import callback dispatches a link request carrying the last four digits, the ZIP code
 * and the resolved Voyager account id, awaits its outcome, and on success navigates to the import
 * page with partner=voyager. Disposal dispatches UnloadAction before the base cleanup.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.VoyagerConsent;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Steps;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.GetVoyagerConsentStatus;
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.LinkVoyagerAccount;
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.Unload;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Pages.Partners;

[Route("/individual/import/voyager")]
[Layout(typeof(IndividualLayout))]
public partial class Voyager : StatefulComponent {
    [Inject] public required IRouting Routing { get; set; }
    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Inject] public required NavigationManager NavigationManager { get; set; }
    [Inject] public required IState<ImportState> ImportState { get; set; }
    [Inject] public required IStateLoader<AccountsState> AccountsState { get; set; }
    [Inject] public required IModalService ModalService { get; set; }
    
    [Parameter, SupplyParameterFromQuery] public string? AccountId { get; set; }

    /// <summary>
    /// Resolution order: the import state's selected account, then the accountId query value if it
    /// parses to a non-empty Guid, then the first loaded account whose PlatformId equals the
    /// Voyager platform value, else null. For example, accountId=xyz fails to parse and falls
    /// through to the accounts lookup.
    /// </summary>
    private Guid? VoyagerAccountId {
        get {
            if (ImportState.Value.SelectedAccountId != null) {
                return ImportState.Value.SelectedAccountId;
            }
            if (Guid.TryParse(AccountId, out var accountGuid) && accountGuid != Guid.Empty) {
                return accountGuid;
            }
            
            return AccountsState.Value.Accounts.Values.FirstOrDefault(acc => acc.PlatformId == (long)DorvoVan.Common.SupportedPlatform.Voyager)?.Id;
        }
    }

    private string? EmailRedirectRoute {
        get {
            // The query string is added only when an id resolves, so returning through this route
            // lets the query-string branch of VoyagerAccountId pick the id up again; with no id
            // the route is plain individual/import/voyager.
            string? accountQueryParam = VoyagerAccountId.HasValue ? $"?accountId={VoyagerAccountId.Value}" : null;
            return $"individual/import/voyager{accountQueryParam}";
        }
    }
    
    private async Task OnImport((string Last4, string ZipCode) args) {
        var request = new LinkVoyagerAccountActionRequest {
            Last4 = args.Last4,
            ZipCode = args.ZipCode,
            VoyagerAccountId = VoyagerAccountId,
        };
        Dispatcher.Dispatch(request);
        // Awaiting the request's Result task suspends until the dispatched link request reports
        // its outcome; a false result leaves the user on this page.
        bool success = await request.Result.Task;
        if (success) {
            OnImportSuccess();
        }
    }

    private void OnImportSuccess() {
        NavigationManager.NavigateTo("individual/import?partner=voyager");
    }

    protected override ValueTask DisposeAsyncCore(bool disposing) {
        Dispatcher.Dispatch(new UnloadAction());

        return base.DisposeAsyncCore(disposing);
    }

    protected override async Task OnAfterRenderAsync(bool firstRender) {
        await base.OnAfterRenderAsync(firstRender);

        // Later renders return here, so the consent check and modal run once per page instance.
        if (!firstRender) return;

        GetVoyagerConsentStatusRequest getConsentAction = new();
        Dispatcher.Dispatch(getConsentAction);
        bool isConsentedAlready = await getConsentAction.Result.Task;
        if (!isConsentedAlready) {
            // The modal's bool result is awaited but not used.
            await ModalService.Show<VoyagerConsentModal, VoyagerConsentModal.Parameters, bool>(new VoyagerConsentModal.Parameters(), VoyagerConsentModal.DefaultOptions);
        }
    }
}

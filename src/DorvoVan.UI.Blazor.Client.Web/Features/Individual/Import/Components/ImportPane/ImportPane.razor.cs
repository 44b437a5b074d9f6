/*
 * Renders the import pane for one selected account: platform details and alerts, then a portlet
 * whose header shows the transaction count, tax-year and sort pickers and add buttons, and whose
 * body is a transactions list given a set of import-method cards as its empty state. Almost every
 * value is a computed property that reads the injected Fluxor states again on each access, so each
 * render and each click handler sees the state as it is at that moment. A card click goes to the
 * import service or import utils for the chosen method, or offers to cancel that method's import
 * when one is already running. Picking a year or a sort order dispatches a query action that
 * carries the current sort and filters, so changing one keeps the other.
 */
using System.Collections.Immutable;
using DorvoVan.Messaging.TransactionsService.Events;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.ImportPane.Transactions;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Services;
using DorvoVan.UI.Blazor.Components.Common.Badge;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Common.Portlet;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportTransactions;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Extensions;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Realtime;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using DorvoVan.UI.State.Services;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using TokenImportState = DorvoVan.Messaging.TransactionsService.Enums.ImportState;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.ImportPane;

/// <summary>
/// Builds its markup in code through BuildRenderTree; the parent must supply SelectedAccount, since
/// nearly every property and handler reads its Id.
/// </summary>
public class ImportPane : StatefulComponent
{
    private const string DrawerWidth = "w-full sm:w-10/12 md:w-6/12 lg:w-4/12 xl:w-3/12";
    
    /// <summary>
    /// The loaders and states below are read through .Value at each use and never cached in fields,
    /// so a new state value is picked up on the next access.
    /// </summary>
    [Inject] public required IStateLoader<AccountsState> AccountsState { get; set; } = null!;
    [Inject] public required IStateLoader<PlatformsState> PlatformsState { get; set; } = null!;
    [Inject] public required IStateLoader<TransactionsFilterDataState> TransactionsFilterDataState { get; set; } = null!;
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; } = null!;
    [Inject] public required IState<ImportState> ImportState { get; set; } = null!;
    [Inject] public required IModalService ModalService { get; set; } = null!;
    [Inject] public required IDispatcher Dispatcher { get; set; } = null!;
    [Inject] public required ITokenEventStrategy TokenEventStrategy { get; set; } = null!;
    [Inject] public required ISnackbarService SnackbarService { get; set; } = null!;
    [Inject] public required IImportService ImportService { get; set; } = null!;
    [Inject] public required IStateUtils StateUtils { get; set; } = null!;
    [Inject] public required IPartnerStrategy PartnerStrategy { get; set; } = null!;
    [Inject] public required IImportUtils ImportUtils { get; set; } = null!;
    [Inject] public required IState<ImportTokenState> ImportTokenState { get; set; } = null!;
    /// <summary>
    /// Its Id keys every lookup in this component, and its ChildAccountIds are used when a tax-year
    /// filter is built from scratch.
    /// </summary>
    [Parameter] public required Account SelectedAccount { get; set; } = null!;
    
    /// <summary>
    /// Static fragments built once and shared by every instance; each writes a single frame, so
    /// sequence 0 is enough.
    /// </summary>
    private static readonly RenderFragment RecommendedContent = content => content.AddContent(0, "Recommended");
    private static readonly RenderFragment AddTransactionLabel = content => content.AddMarkupContent(0, "<span class=\"hidden lg:block\">Add Transaction</span>");
    
    /// <summary>
    /// Resolved again on every access; null when the account has no platform, and many members
    /// below check for that case.
    /// </summary>
    private Platform? Platform => StateUtils.GetPlatformForAccount(SelectedAccount.Id);
    /// <summary>
    /// Min() takes the lowest note by the note type's own comparison; null when Platform is null.
    /// </summary>
    private PlatformNote? Note => Platform?.Notes.Min();
    /// <summary>
    /// The import note that BuildRenderTree shows in an ImportNoteAlert; lowest by the note type's
    /// comparison, null when Platform is null.
    /// </summary>
    private PlatformNote? ImportNote => Platform?.ImportNotes.Min();
    /// <summary>
    /// Takes the first value in the tax-year set, or 0 when the filters, the TaxYears item or the
    /// set are missing or empty; 0 is the same "no year" value that HandleReportYearSelected turns
    /// into an empty set.
    /// </summary>
    private int SelectedTaxYear => ImportState.Value.TransactionFilters?.TaxYears?.Values.FirstOrDefault() ?? 0;
    /// <summary>
    /// "N0" gives group separators and no decimals in the individual's culture, e.g. 12345 becomes
    /// "12,345" under an en-US culture; null while there are no pagination details.
    /// </summary>
    private string? FormattedTransactionCount => ImportState.Value.ServerPaginationDetails?.TotalItemCount.ToString("N0", IndividualState.Value.CultureInfo);
    /// <summary>
    /// Resolve receives a null id when the account has no platform.
    /// </summary>
    private IPartnerProvider PartnerProvider => PartnerStrategy.Resolve(Platform?.Id);
    private ImportToken? LastImport => AccountsState.Value.GetLastImportTokenForAccount(SelectedAccount.Id);
    /// <summary>
    /// The token for this account as ImportUtils reports it; re-read on each access, so checks made
    /// after an await see any change in state.
    /// </summary>
    private ImportToken? Token => ImportUtils.GetTokenForAccount(SelectedAccount.Id);
    /// <summary>
    /// Any state other than Complete counts as running, AwaitingResponse included.
    /// </summary>
    private bool IsImporting => Token is not null && Token.State != TokenImportState.Complete;

    /// <summary>
    /// Narrower than IsImporting: true only when the running token uses this method, so only that
    /// card shows a loader and offers cancellation.
    /// </summary>
    private bool IsImportingMethod(ImportMethodType method) => 
        Token is not null && Token.ImportMethod == method && Token.State != TokenImportState.Complete;
    
    /// <summary>
    /// Checks ContainsKey before indexing so that an account without a credentials entry yields
    /// null instead of a lookup failure.
    /// </summary>
    private Resource<AccountCredentials>? AccountCredentialsResource => 
        AccountsState.Value.CredentialsByAccount.ContainsKey(SelectedAccount.Id) ? 
            AccountsState.Value.CredentialsByAccount[SelectedAccount.Id] : 
            null;
    
    /// <summary>
    /// Picks the first credential token whose key equals the description string of
    /// BlockchainAddress; null when the resource, its value or a matching token is missing.
    /// </summary>
    private string? Address => AccountCredentialsResource?
        .Value?.CredentialTokens.FirstOrDefault(c => c.Key == CredentialTokenKeys.BlockchainAddress.ToDescriptionString())?.Value;
    
    /// <summary>
    /// One card in the empty state: Type chooses the branch in HandleImportCardClicked and
    /// Recommended adds the two success badges.
    /// </summary>
    private class ImportAction
    {
        public ImportMethodType Type { get; set; }
        public string Title { get; set; } = string.Empty;
        public string Body { get; set; } = string.Empty;
        public IconType Icon { get; set; }
        public bool Recommended { get; set; }
    }

    /// <summary>
    /// Rebuilt on every access, and RenderImportActions reads it on every render.
    /// </summary>
    private List<ImportAction> ImportActions
    {
        // Card order is fixed by the if statements below (File, API, Blockchain, OAuth, Partner,
        // Manual), whatever order SortedPlatformImportMethods returns; the platform's methods only
        // decide which cards appear.
        get
        {
            // Define all possible import options
            var browseFile = new ImportAction
            {
                Type = ImportMethodType.File,
                Icon = IconType.File,
                Title = "Browse File",
                Body = "Upload a transaction history file from your exchange.",
            };

            var autoImportApi = new ImportAction
            {
                Type = ImportMethodType.API,
                Icon = IconType.PartnerIntegration,
                Title = "Auto-Import",
                Body = "Connect your account via read-only API.",
                Recommended = true
            };
            
            // Platform?.Name is interpolated, so a missing platform leaves an empty gap where the
            // name would be.
            var autoImportWalletAddress = new ImportAction
            {
                Type = ImportMethodType.Blockchain,
                Icon = IconType.Wallet,
                Title = "Auto-Import",
                Body = $"Connect and import your history from {Platform?.Name} wallet.",
                Recommended = true
            };
            
            var autoImportWallet = new ImportAction
            {
                Type = ImportMethodType.OAuth,
                Icon = IconType.Link,
                Title = "Auto-Import",
                Body = "Connect your account via read-only API.",
                Recommended = true
            };
            
            // This card depends only on the partner provider returning a method, not on the
            // platform's method list; a null name falls back to "<platform> partnership" and a
            // null description to the read-only API text.
            var autoImportPartnershipApi = PartnerProvider.PartnerPlatformImportMethod() is {} method
                ? new ImportAction
                {
                    Type = ImportMethodType.Partner,
                    Icon = IconType.PartnerIntegration,
                    Title = method.Name ?? $"{Platform?.Name} partnership",
                    Body = method.Description ?? "Connect your account via read-only API.",
                    Recommended = true
                }
                : null;
            
            var manualInput = new ImportAction
            {
                Type = ImportMethodType.Manual,
                Icon = IconType.Edit,
                Title = "Manual Input",
                Body = "Add a transaction manually.",
            };

            // Get available import methods for current platform
            var availableImportTypes = Platform is not null
                ? PlatformsState.Value.SortedPlatformImportMethods(Platform.Id).ToList()
                : new List<PlatformImportMethod>();

            // Build the final action list based on available methods
            var actions = new List<ImportAction>();
            
            // Example: a platform offering File and OAuth gives three cards, Browse File,
            // Auto-Import with the Link icon, and Manual Input.
            if (availableImportTypes.Any(x => x.ImportMethodType == ImportMethodType.File))
                actions.Add(browseFile);
            
            if (availableImportTypes.Any(x => x.ImportMethodType == ImportMethodType.API))
                actions.Add(autoImportApi);

            if (availableImportTypes.Any(x => x.ImportMethodType == ImportMethodType.Blockchain))
                actions.Add(autoImportWalletAddress);

            if (availableImportTypes.Any(x => x.ImportMethodType == ImportMethodType.OAuth))
                actions.Add(autoImportWallet);
            
            if (autoImportPartnershipApi is not null)
                actions.Add(autoImportPartnershipApi);

            // Manual Input is added in every case, so a null Platform still yields one card.
            actions.Add(manualInput);
            return actions;
        }
    }

    /// <summary>
    /// Handles a click on any import card, where importMethodType comes from the card's
    /// ImportAction.
    /// </summary>
    private async Task HandleImportCardClicked(ImportMethodType importMethodType)
    {
        // A click on a card whose method is already running only offers to cancel it. The switch
        // below does not run afterwards, whether or not the user cancelled.
        if (IsImportingMethod(importMethodType))
        {
            // Token is read again after the modal closes, so the cancel runs only when the user
            // confirmed and a token still exists at that point.
            var shouldCancel = await ImportService.OpenCancelImportModal();
            if (shouldCancel && Token is not null)
            {
                // CancelImport takes a set of token ids; here it holds only the running token's
                // id.
                ImportService.CancelImport(ImmutableHashSet.Create(Token.Id));
            }
            return;
        }
        
        switch (importMethodType)
        {
            case ImportMethodType.OAuth:
                // When GetAccountIsAuthorized returns true the import starts at once; otherwise
                // the OAuth modal opens, with Platform passed even when it is null.
                var xOAuthKeysReauthRequired = AccountsState.Value.GetAccountIsAuthorized(SelectedAccount.Id);
                if (xOAuthKeysReauthRequired)
                    ImportUtils.StartOAuthImport(SelectedAccount.Id);
                else
                    await ImportService.OpenOAuthImportModal(Platform, SelectedAccount.Id);
                break;
            case ImportMethodType.API:
                // Same rule as OAuth, but with no platform and no authorization nothing happens,
                // because the API modal is opened only for a non-null Platform.
                var apiKeysReauthRequired = AccountsState.Value.GetAccountIsAuthorized(SelectedAccount.Id);
                if (apiKeysReauthRequired)
                    ImportUtils.StartApiImport(SelectedAccount.Id);
                else if (Platform is not null)
                    await ImportService.OpenApiImportModal(Platform, SelectedAccount.Id);
                break;
            case ImportMethodType.File:
                // Opens the file modal for the platform, which may be null here.
                await ImportService.OpenFileImportModal(Platform);
                break;
            case ImportMethodType.Partner:
                // A partner import needs a platform id; without a platform the click does nothing.
                if (Platform is not null)
                    await ImportUtils.StartPartnerImport(Platform.Id);
                break;
            case ImportMethodType.Manual:
                // OpenAddTransactionModal returns without showing anything when there is no
                // platform.
                await OpenAddTransactionModal();
                break;
            case ImportMethodType.Blockchain:
                // The branch depends on the platform type: a Blockchain platform with a saved
                // address starts importing at once, one without an address opens the modal, and a
                // Wallet platform opens the wallet modal with the account id.
                if (Platform?.Type == PlatformType.Blockchain)
                {
                    if (string.IsNullOrEmpty(Address))
                        await ImportService.OpenBlockchainImportModal();
                    else
                        ImportUtils.StartBlockchainImport(SelectedAccount.Id);
                }
                else if (Platform?.Type == PlatformType.Wallet)
                {
                    await ImportService.OpenWalletImportModal(SelectedAccount.Id);
                }
                else
                {
                    // A Blockchain card on a platform of another type, or with no platform, ends
                    // here with an exception.
                    throw new InvalidOperationException($"Unsupported import method type: '{importMethodType}'.");
                }
                break;
            default:
                // ImportActions only produces the six types handled above, so this is reached only
                // if some other value is passed in.
                throw new InvalidOperationException($"Unsupported import method type: '{importMethodType}'.");
        }
    }
    
    
    /// <summary>
    /// Returns false unless the token is in AwaitingResponse; otherwise it hands a token update to
    /// the strategy resolved for that state, as if the event had arrived, and returns true even
    /// when no strategy resolves.
    /// </summary>
    private bool HandleAwaitingResponseState(ImportToken? token)
    {
        const TokenImportState state = TokenImportState.AwaitingResponse;
        if (token?.State != state)
            return false;
        
        // If awaiting response, update after modal closed due to receive package
        var strategy = TokenEventStrategy.Resolve(state);
        // The event copies the token's id, account, method, version and localized message, adds
        // the individual id from state and sets the state to AwaitingResponse; the Dispatcher is
        // passed so the strategy can dispatch actions.
        strategy?.OnEventReceived(new ImportTokenUpdated(token.Id, IndividualState.Value.IndividualId, token.PlatformAccountId, token.ImportMethod.ToMessagingImportMethod(), state, token.Version, token.LocalizedMessage), Dispatcher);
        return true;
    }
    
    /// <summary>
    /// Shared by the card's Manual branch and both header add buttons; with no platform it returns
    /// before any modal opens.
    /// </summary>
    private async Task OpenAddTransactionModal()
    {
        if (Platform is null)
            return;

        // The new transaction starts as a generic Deposit tied to the selected account.
        var parameters = new AddTransactionParameters()
        {
            AccountId = SelectedAccount.Id,
            Transaction = TransactionBase.GenericTransaction(DorvoVan.TransactionModel.Classifications.Deposit)
        };

        // Awaits until the modal closes; the pattern below also covers a null result.
        var result = await ModalService.Show<AddTransactionModal, AddTransactionParameters, AddTransactionResult>(parameters, AddTransactionModal.ModalOptions);
        
        // The list is reloaded and a snackbar shown only when the modal was not canceled and
        // returned a non-empty message.
        if (result is { Canceled: false } && !string.IsNullOrEmpty(result.Message))
        {
            // Reloads page 1 with the current page size, filters and sort direction, so the list
            // shows the first page again under the same query.
            Dispatcher.Dispatch(new LoadImportTransactionsActionRequest(IndividualState.Value.IndividualId)
            {
                ClientPaginationDetails = new ClientPaginationDetails()
                {
                    PageItemLimit = ImportState.Value.PageSize,
                    PageNumbers = [1],
                },
                TransactionFilters = ImportState.Value.TransactionFilters,
                SortDirection = ImportState.Value.SortDirection
            });
                    
            // Show the result message
            SnackbarService.Add(result.Message,
                result.IsSuccess ? DisplayType.Success : DisplayType.Error
            );
        }
    }
    
    /// <summary>
    /// Opens the file import modal for the current platform, which may be null.
    /// </summary>
    private async Task OpenFileImportModal()
    {
        await ImportService.OpenFileImportModal(Platform);
    }

    /// <summary>
    /// Replaces only the sort direction and passes the current filters on as they are, which may be
    /// null.
    /// </summary>
    private void HandleSortSelectionChanged(SortDirection value)
    {
        Dispatcher.Dispatch(new DorvoVan.UI.State.Features.Individual.Import.Core.Actions.SetImportQuery.SetImportQueryAction
        {
            SortDirection = value,
            TransactionFilters = ImportState.Value.TransactionFilters,
        });
    }
    
    /// <summary>
    /// Year 0 means "all years": 2023 gives the set {2023}, while 0 gives an empty set.
    /// </summary>
    private void HandleReportYearSelected(int selectedYear)
    {
        var selectedTaxYears = selectedYear != 0 ? new List<int> { selectedYear } : new List<int>();
        var taxYears = new FilterItemMultiValue<int>
        {
            FieldName = "TaxYears",
            Values = ImmutableHashSet.ToImmutableHashSet(selectedTaxYears)
        };
        
        // With existing filters a with-copy swaps in only TaxYears and keeps the rest; with none,
        // new filters scope the query to the selected account and its children, e.g. account A
        // with children B and C gives Accounts {A, B, C}.
        Dispatcher.Dispatch(new DorvoVan.UI.State.Features.Individual.Import.Core.Actions.SetImportQuery.SetImportQueryAction
        {
            SortDirection = ImportState.Value.SortDirection,
            TransactionFilters = ImportState.Value.TransactionFilters is not null
                ? ImportState.Value.TransactionFilters with
                {
                    TaxYears = taxYears
                }
                : new TransactionFilters
                {
                    TaxYears = taxYears,
                    Accounts = new FilterItemMultiValue<Guid>
                    {
                        FieldName = "Accounts",
                        Values = ImmutableHashSet.ToImmutableHashSet(new List<Guid> { SelectedAccount.Id }
                            .Concat(SelectedAccount.ChildAccountIds))
                    }
                }
        });
    }
    
    private string ImportPaneClasses => $"flex-col flex-grow p-4 md:p-6 lg:p-8 space-y-4 md:space-y-6 transition transition-width ease-in-out duration-500 {ContentWrapperWidth}";

    private string ContentWrapperWidth => $"w-full";

    /// <summary>
    /// Sequence numbers are fixed literals per call site, which Blazor's diffing needs to match
    /// frames between renders, so they must stay constant when the markup changes.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex-col flex-grow p-4 md:p-6 lg:p-8 space-y-4 md:space-y-6 w-screen md:w-auto");
        // Account information and the platform alert appear only when a platform resolves, and the
        // import note only when that platform has one.
        if (Platform is not null)
        {
            builder.OpenComponent<AccountInformation>(2);
            builder.AddComponentParameter(3, "Platform", Platform);
            builder.AddComponentParameter(4, "Account", SelectedAccount);
            builder.CloseComponent();
            builder.OpenComponent<ImportPaneAlert>(5);
            builder.AddComponentParameter(6, "Platform", Platform);
            builder.CloseComponent();
            if (ImportNote is not null)
            {
                builder.OpenComponent<ImportNoteAlert>(7);
                builder.AddComponentParameter(8, "ImportNote", ImportNote);
                builder.CloseComponent();
            }
        }
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "pb-6");
        builder.OpenComponent<Portlet>(11);
        // Both fragments are method groups, so header and body are built again each time the
        // Portlet renders them, from the current state.
        builder.AddComponentParameter(12, "HeaderContent", new RenderFragment(RenderHeader));
        builder.AddComponentParameter(13, "Body", new RenderFragment(RenderBody));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Lays out the count, the year and sort pickers and two add buttons that open the same modal:
    /// an icon button shown below the md breakpoint and a labelled button shown at md and above.
    /// </summary>
    private void RenderHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "md:flex flex-wrap justify-between items-center py-3 md:px-3 border-1 border-b");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "flex flex-col md:flex-row");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "flex flex-row items-center justify-between text-gray-950 text-base mx-5 mt-2 md:mt-0 md:mx-0");
        // The count is hidden while the transactions list is loading or before a total is known.
        if (ImportState.Value.ServerPaginationDetails?.TotalItemCount is not null
            && ImportState.Value.TransactionsListLoadingValue != LoadingValue.Loading)
        {
            builder.OpenElement(6, "span");
            builder.AddAttribute(7, "class", "md:mx-1");
            builder.AddContent(8, FormattedTransactionCount);
            builder.AddContent(9, " transactions");
            builder.CloseElement();
        }
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "flex space-x-2");
        builder.OpenComponent<IconButton>(12);
        builder.AddComponentParameter(13, "Icon", IconType.Plus);
        builder.AddComponentParameter(14, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(15, "DisplayType", (DisplayType?)DisplayType.Neutral);
        builder.AddComponentParameter(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenAddTransactionModal));
        builder.AddComponentParameter(17, "Class", "md:hidden");
        builder.AddComponentParameter(18, "DisableBackground", true);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "flex items-center space-x-1 md:space-x-3 mx-2 mt-2 md:mt-0");
        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "w-1/2 md:w-auto");
        builder.OpenComponent<TransactionYear>(23);
        // Passes 0 when no tax year is selected.
        builder.AddComponentParameter(24, "SelectedYear", SelectedTaxYear);
        builder.AddComponentParameter(25, "AvailableYears", TransactionsFilterDataState.Value.TaxYears);
        // HandleReportYearSelected turns the picked year into a TaxYears filter and dispatches the
        // query.
        builder.AddComponentParameter(26, "OnSelectionChanged", EventCallback.Factory.Create<int>(this, HandleReportYearSelected));
        builder.CloseComponent();
        builder.CloseElement();
        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "class", "w-1/2 md:w-auto");
        builder.OpenComponent<TransactionSort>(29);
        builder.AddComponentParameter(30, "SelectedDirection", ImportState.Value.SortDirection);
        builder.AddComponentParameter(31, "OnSelectionChanged", EventCallback.Factory.Create<SortDirection>(this, HandleSortSelectionChanged));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenElement(32, "div");
        builder.AddAttribute(33, "class", "hidden md:flex");
        builder.OpenComponent<Button>(34);
        builder.AddComponentParameter(35, "PrefixIcon", (IconType?)IconType.Plus);
        builder.AddComponentParameter(36, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(37, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(38, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenAddTransactionModal));
        builder.AddComponentParameter(39, "ChildContent", AddTransactionLabel);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// TransactionsList receives the import cards as its EmptyState fragment.
    /// </summary>
    private void RenderBody(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TransactionsList>(0);
        builder.AddComponentParameter(1, "EmptyState", new RenderFragment(RenderImportActions));
        builder.CloseComponent();
    }

    /// <summary>
    /// Sequence numbers repeat on each loop pass, which Blazor allows for frames written inside a
    /// loop.
    /// </summary>
    private void RenderImportActions(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex flex-grow flex-wrap flex-col lg:flex-row lg:items-stretch justify-center divide-y lg:divide-y-0 md:divide-x-0 lg:divide-x lg:my-20 2xl:my-28");
        foreach (var action in ImportActions)
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "group flex flex-row md:flex-col items-center cursor-pointer py-6 md:py-8 px-7 gap-x-3");
            // The foreach variable is new on each pass, so each card's lambda routes its own Type
            // and not the last card's.
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleImportCardClicked(action.Type)));
            builder.SetKey(action);

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "flex flex-shrink-0 items-center justify-center rounded-full overflow-hidden bg-gray-100 h-16 w-16 group-hover:text-primary-400 group-hover:bg-primary-100");
            builder.OpenComponent<Icon>(7);
            builder.AddComponentParameter(8, "Type", action.Icon);
            builder.AddComponentParameter(9, "Class", "w-6 h-6 text-gray-800");
            builder.CloseComponent();
            // A border loader overlays the icon of the card whose method is running.
            if (IsImportingMethod(action.Type))
            {
                builder.OpenComponent<BorderLoader>(10);
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "flex flex-col items-start md:items-center mt-0 md:mt-5");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "flex flex-row gap-x-3 items-center");
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "text-gray-950 text-xl group-hover:text-primary-400");
            builder.AddContent(17, action.Title);
            builder.CloseElement();
            // Two badges with the same content: a small one beside the title below md and a medium
            // one under the body at md and above, switched by their CSS classes.
            if (action.Recommended)
            {
                builder.OpenComponent<Badge>(18);
                builder.AddComponentParameter(19, "Size", (Size?)Size.Small);
                builder.AddComponentParameter(20, "DisplayType", (DisplayType?)DisplayType.Success);
                builder.AddComponentParameter(21, "Class", "md:hidden");
                builder.AddComponentParameter(22, "ChildContent", RecommendedContent);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "text-gray-900 text-lg w-full md:w-56 text-start md:text-center mt-2");
            builder.AddContent(25, action.Body);
            builder.CloseElement();
            if (action.Recommended)
            {
                builder.OpenComponent<Badge>(26);
                builder.AddComponentParameter(27, "Size", (Size?)Size.Medium);
                builder.AddComponentParameter(28, "DisplayType", (DisplayType?)DisplayType.Success);
                builder.AddComponentParameter(29, "Class", "mt-4 hidden md:block");
                builder.AddComponentParameter(30, "ChildContent", RecommendedContent);
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.CloseElement();
        }
        builder.CloseElement();
    }
}

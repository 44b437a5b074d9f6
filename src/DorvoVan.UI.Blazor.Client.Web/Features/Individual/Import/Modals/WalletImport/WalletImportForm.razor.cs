/*
 * Renders a modal form that adds new blockchain wallet addresses to a parent account and picks
 * which of its existing child accounts to sync, then dispatches one
 * CreateWalletSubAccountsActionRequest carrying both lists. OnInitialized builds a CredentialsForm
 * from the accounts state and wraps it in the EditContext that SaveCredentials validates. The
 * render methods read that form on every render, and the handlers change it in place. A typed
 * address triggers a debounced lookup through IWalletActivityService. The chains it returns, minus
 * those already covered by a row or child account, feed a notice offering one extra row per chain.
 * The parent account's LoadingValue drives the saving state of the submit button.
 */
using System.Collections.Immutable;
using System.Linq.Expressions;
using Blazored.FluentValidation;
using DorvoVan.Common;
using DorvoVan.Common.Enums;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateWalletSubAccounts;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Global.Platforms.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Infrastructure.Services.WalletActivity;
using DorvoVan.UI.State.Services;
using FluentValidation;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using static DorvoVan.UI.Blazor.Components.Common.Attributes;
using System.Threading;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.WalletImport;

public class WalletImportForm : StatefulComponent
{
    /// <summary>
    /// Passed to each address Input on render. It starts at 500 ms, rises to 1000 ms once a lookup
    /// has run, and drops back to 500 when an address is pasted.
    /// </summary>
    private double _debounceInterval = 500;

    /// <summary>
    /// Used as the fallback default chain. It is also the one chain GetMissingBlockchains never
    /// offers for a row that is already on it.
    /// </summary>
    private const SupportedPlatform EthereumPlatform = SupportedPlatform.Ethereum;

    [Inject] public required IStateLoader<AccountsState> AccountsState { get; set; }

    [Inject] public required IStateLoader<PlatformsState> PlatformsState { get; set; }

    [Inject] public required IStateUtils StateUtils { get; set; }

    [Inject] public required IDispatcher Dispatcher { get; set; }

    [Inject] public required IWalletActivityService WalletActivityService { get; set; }

    /// <summary>
    /// Supplies AccountId, the parent account that new wallets are created under and whose children
    /// are listed for resync.
    /// </summary>
    [Parameter] public required WalletImportModal.Parameters Param { get; set; }

    /// <summary>
    /// Receives the bool result of the dispatched create action once it completes.
    /// </summary>
    [Parameter] public EventCallback<bool> OnSave { get; set; }

    [Parameter] public EventCallback OnCancel { get; set; }

    private Guid AccountId => Param.AccountId;

    /// <summary>
    /// Looked up afresh on every read. It is null when the state has no credentials entry for
    /// AccountId.
    /// </summary>
    private Resource<AccountCredentials>? AccountCredentials
    {
        get
        {
            if (!AccountsState.Value.CredentialsByAccount.ContainsKey(AccountId))
            {
                return null;
            }

            return AccountsState.Value.CredentialsByAccount[AccountId];
        }
    }

    /// <summary>
    /// The parent account from state, or null when absent. HasExistingWallets and SubAccountsSaving
    /// treat null as having no children and not saving.
    /// </summary>
    private Account? Account
    {
        get
        {
            if (!AccountsState.Value.Accounts.ContainsKey(AccountId))
            {
                return null;
            }

            return AccountsState.Value.Accounts[AccountId];
        }
    }

    private Platform? Platform => StateUtils.GetPlatformForAccount(AccountId);

    private bool SubAccountsSaving => Account?.LoadingValue == LoadingValue.Loading;

    /// <summary>
    /// Only platforms typed Blockchain appear in the chain picker and count as valid chains in a
    /// lookup result.
    /// </summary>
    private IEnumerable<Platform> BlockchainPlatforms =>
        PlatformsState.Value.Platforms.Values.Where(p => p.Type == PlatformType.Blockchain);

    /// <summary>
    /// Rebuilt on every access and keyed by platform Id, so callers can test membership with
    /// ContainsKey. Labels come from DisplayNameForBlockchain.
    /// </summary>
    private Dictionary<int, SelectOptionValue<int, SelectOptionData>> BlockchainOptions =>
        BlockchainPlatforms
            .OrderBy(p => p.Name)
            .Select(p => new
                     KeyValuePair<int, SelectOptionValue<int, SelectOptionData>>(p.Id,
                                                               new SelectOptionValue<int, SelectOptionData>
                                                               {
                                                                   DisplayValue = DisplayNameForBlockchain(p),
                                                                   Value = p.Id,
                                                                   ImageUrl = p.IconUrl
                                                               }))
            .ToDictionary(o => o.Key, o => o.Value);

    /// <summary>
    /// A null Account makes the lifted comparison false, so a missing account is treated as having
    /// no child wallets.
    /// </summary>
    private bool HasExistingWallets => Account?.ChildAccountIds.Count > 0;

    private string WalletImportTitle =>
        HasExistingWallets ? $"Sync {Platform?.Name}" : $"Connect {Platform?.Name}";

    /// <summary>
    /// Blocks adding another row while any row still has an empty address. With no rows at all, Any
    /// returns false and the button stays enabled.
    /// </summary>
    private bool AddButtonDisabled => _form.Wallets.Any(w => string.IsNullOrEmpty(w.PublicAddress));

    private string FormSubText =>
        HasExistingWallets
            ? "Select addresses to reimport from or enter a new public wallet address."
            : "Add your public wallet address to import your transactions.";

    /// <summary>
    /// Uses the parent platform's default chain when it maps to an id present in BlockchainOptions,
    /// otherwise Ethereum. For example, a default that maps to id 5 with no blockchain platform 5
    /// in state falls back to (int)Ethereum.
    /// </summary>
    private int DefaultPlatformId =>
        Platform?.DefaultBlockchainOption?
                 .GetPlatformId() is { } platformId && BlockchainOptions.ContainsKey(platformId)
            ? platformId
            : (int)EthereumPlatform;

    /// <summary>
    /// Created in OnInitialized and then changed in place by every handler. The null-forgiving uses
    /// elsewhere depend on OnInitialized running first.
    /// </summary>
    private WalletImportForm.CredentialsForm? _form;

    /// <summary>
    /// Wraps _form. EditForm and SaveCredentials share it, so validation sees the current rows.
    /// </summary>
    private EditContext _context = default!;

    /// <summary>
    /// Runs when the address input's debounce elapses. It looks up activity for the trimmed address
    /// and stores the result on the row's Activity, which drives the loading hint and the import
    /// notice in BuildWallet.
    /// </summary>
    private async Task HandleAddressChange(Wallet wallet)
    {
        var address = wallet.PublicAddress.Trim();

        // Skips the lookup in three cases: an empty address, an address whose notice the user has
        // already answered, or a selected platform that is found and is not an EVM chain. An id
        // missing from the blockchain platforms yields null, and null == false is false, so the
        // lookup still runs.
        if (string.IsNullOrEmpty(address) ||
            wallet.Activity.AddressImportRequest.ContainsKey(address) ||
            BlockchainPlatforms.FirstOrDefault(o => o.Id == wallet.BlockchainPlatformId)?.IsEvmChain == false)
        {
            return;
        }

        // Later renders give every address input a longer debounce once any lookup has happened.
        _debounceInterval = 1000;

        // Activity is a record, so with builds a new instance. Assigning it back is what marks the
        // row as loading for the next render.
        wallet.Activity = wallet.Activity with { LoadingValue = LoadingValue.Loading };

        // No token is tied to the row or the component, so removing the row meanwhile does not
        // stop this call.
        var walletActivity =
            await WalletActivityService.GetWalletActivity(address, CancellationToken.None);

        // A null result still marks the row Loaded, leaving Address, UpdatedAt and Chains null.
        // Only chains whose platform is also in BlockchainOptions are kept, which lets later code
        // cast Platform with the null-forgiving operator.
        wallet.Activity = wallet.Activity with
        {
            LoadingValue = LoadingValue.Loaded,
            Address = walletActivity?.Address,
            UpdatedAt = walletActivity?.UpdatedAt,
            Chains = walletActivity?.Chains?
                                  .Where(o => o.Platform.HasValue && BlockchainOptions.ContainsKey((int)o.Platform.Value))
                                  .ToImmutableHashSet()
        };
    }

    /// <summary>
    /// Records the answer to the import notice under the row's current address. That hides the
    /// notice and stops further lookups for that address. On agreement it also appends one row per
    /// missing chain and may replace the row's own address with the one returned by the lookup.
    /// </summary>
    private void HandleImportWalletActivity(Wallet wallet, bool importRequest)
    {
        wallet.Activity = wallet.Activity with
        {
            AddressImportRequest = wallet.Activity.AddressImportRequest.SetItem(wallet.PublicAddress, importRequest)
        };

        if (!importRequest)
        {
            return;
        }

        // GetMissingBlockchains returns a materialised list, so adding rows inside this loop does
        // not change what is being enumerated. Each new row takes the current count as its Index,
        // keeping indices equal to positions. For example, two existing rows and three missing
        // chains give new rows 2, 3 and 4.
        foreach (var blockchain in GetMissingBlockchains(wallet))
        {
            _form?.Wallets.Add(new Wallet
            {
                BlockchainPlatformId = (int)blockchain.Platform!,
                Index = _form?.Wallets.Count ?? 0,
                PublicAddress = wallet.Activity.Address ?? wallet.PublicAddress
            });
        }

        // Ethereum rows keep the typed address. Rows on any other chain take the lookup's address
        // when it has one.
        if (wallet.BlockchainPlatformId != (int)EthereumPlatform)
        {
            wallet.PublicAddress = wallet.Activity.Address ?? wallet.PublicAddress;
        }
    }

    /// <summary>
    /// Returns the chains from the row's lookup that are not yet covered. A chain is dropped if a
    /// row or a child account already has the same platform and an address equal, ignoring case, to
    /// the lookup's address. Ethereum is also dropped when the row itself is on Ethereum. Null
    /// Chains gives an empty list. Example: chains A and B, with a row already present for B at
    /// that address, returns only A.
    /// </summary>
    private IReadOnlyList<Chain> GetMissingBlockchains(Wallet wallet)
    {
        return wallet.Activity.Chains?
                     .Where(c => !_form!.Wallets
                                        .Any(w => c.Platform is not null &&
                                                  w.BlockchainPlatformId.Equals((int)c.Platform) &&
                                                  w.PublicAddress.Equals(wallet.Activity.Address,
                                                                         StringComparison.OrdinalIgnoreCase)))
                     .Where(c => !_form!.SubAccounts
                                        .Any(w => c.Platform is not null &&
                                                  w.Platform?.Id.Equals((int)c.Platform) == true &&
                                                  w.Address?.Equals(wallet.Activity.Address,
                                                                    StringComparison.OrdinalIgnoreCase) == true))
                     .Where(c =>
                     {
                         return !(c.Platform == EthereumPlatform && wallet.BlockchainPlatformId == (int)EthereumPlatform);
                     }).ToList()
               ?? [];
    }

    /// <summary>
    /// Appends a token note for EVM chains and for the platform whose Id is 80. Every other
    /// platform shows just its name.
    /// </summary>
    private static string DisplayNameForBlockchain(Platform platform)
    {
        var appendix = platform is not null
            ? platform.IsEvmChain
                ? " (and all ERC tokens)"
                : platform.Id == 80
                    ? " (and all SPL tokens)"
                    : ""
            : "";

        return $"{platform.Name}{appendix}";
    }

    /// <summary>
    /// New rows start on DefaultPlatformId with an empty address and take the next Index.
    /// </summary>
    private void AddCredential()
    {
        _form!.Wallets.Add(new Wallet
        {
            BlockchainPlatformId = DefaultPlatformId, Index = _form!.Wallets.Count
        });
    }

    /// <summary>
    /// Ignores out-of-range indices, then renumbers the remaining rows so Index again equals
    /// position. Removing index 1 of rows 0, 1, 2 leaves indices 0 and 1. GetWalletWrapperClass and
    /// the delete button read Index, so without renumbering, borders would land on the wrong rows
    /// and later deletes would remove the wrong row.
    /// </summary>
    private void RemoveCredential(int index)
    {
        if (index < 0 || index >= _form!.Wallets.Count)
        {
            return;
        }

        _form!.Wallets.RemoveAt(index);

        for (var i = 0; i < _form!.Wallets.Count; i++)
        {
            _form!.Wallets[i].Index = i;
        }
    }

    /// <summary>
    /// Returns early when validation fails, leaving the FluentValidation messages shown. Otherwise
    /// it sends new rows as untrimmed (platform id, address) pairs and checked child accounts as
    /// ids. It then waits for the action's result, passes it to OnSave and finally hides the
    /// duplicate-address warnings.
    /// </summary>
    private async Task SaveCredentials()
    {
        if (!_context.Validate())
        {
            return;
        }

        var createWalletSubAccountsAction = new CreateWalletSubAccountsActionRequest
        {
            ParentAccountId = AccountId,
            ImportStartDate = _form!.ImportStartDate,
            NewWallets = _form!.Wallets.Select(w => (w.BlockchainPlatformId, w.PublicAddress)).ToImmutableList(),
            SyncWallets = _form!.SubAccounts.Where(x => x.ShouldSync)
                                .Select(x => x.AccountId)
                                .ToImmutableList()
        };

        Dispatcher.Dispatch(createWalletSubAccountsAction);

        // The request carries its own completion task, so the form waits here until the handler of
        // the action resolves it.
        var result = await createWalletSubAccountsAction.Result.Task;

        await OnSave.InvokeAsync(result);

        _credentialTokenCreated = true;
    }

    /// <summary>
    /// Expects StartingDate as Unix milliseconds in text. Empty or null clears the date, and text
    /// that long.Parse cannot read throws. For example, "86400000" becomes one day after the Unix
    /// epoch, in UTC.
    /// </summary>
    private void HandleImportSettingsFormChange(ImportModalSettings.ImportSettingsForm importSettingsForm)
    {
        DateTimeOffset? startingDate = null;

        if (!string.IsNullOrEmpty(importSettingsForm?.StartingDate))
        {
            startingDate = DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(importSettingsForm.StartingDate));
        }

        _form!.SetImportStartDate(startingDate);
    }

    /// <summary>
    /// Flips the select-all flag and copies the new value to every child account.
    /// </summary>
    private void ToggleSelectAll()
    {
        _form!.SyncAll = !_form!.SyncAll;

        foreach (var subAccountElement in _form.SubAccounts)
        {
            subAccountElement.ShouldSync = _form!.SyncAll;
        }
    }

    /// <summary>
    /// Toggles one child account and then recomputes SyncAll. The flag is cleared first and set
    /// again only when every child is checked, so the header box tracks the individual boxes.
    /// </summary>
    private void ToggleSelectElement(int index)
    {
        if (index < 0 || index >= _form!.SubAccounts.Count)
        {
            return;
        }

        var subAccountElement = _form!.SubAccounts[index];

        subAccountElement.ShouldSync = !subAccountElement.ShouldSync;

        if (_form!.SyncAll)
        {
            _form!.SyncAll = false;
        }

        if (_form!.SubAccounts.All(x => x.ShouldSync))
        {
            _form!.SyncAll = true;
        }
    }

    /// <summary>
    /// A parent with child accounts starts with no new rows, so only resync is offered. Otherwise
    /// one empty row appears. Each child becomes a sub-account entry whose address is its
    /// BlockchainAddress credential token, when the state has credentials for it. The form is built
    /// only once, so later state changes do not reach it.
    /// </summary>
    protected override void OnInitialized()
    {
        base.OnInitialized();

        _form = new CredentialsForm
        {
            Wallets = HasExistingWallets
                ? []
                : [
                    new Wallet
                    {
                        BlockchainPlatformId = DefaultPlatformId, Index = 0,
                    }
                ],
            SubAccounts = Account?.ChildAccountIds.Select(accountId =>
            {
                var platform = StateUtils.GetPlatformForAccount(accountId);

                AccountsState.Value.CredentialsByAccount.TryGetValue(accountId, out var credentials);

                return new CredentialsForm.Account
                {
                    AccountId = accountId,
                    Platform = platform,
                    Address = credentials?.Value
                                         ?.CredentialTokens
                                         .FirstOrDefault(token => token.Key ==
                                                                  CredentialTokenKeys.BlockchainAddress
                                                                      .ToDescriptionString())?.Value
                };
            })
                                     .ToList() ?? []
        };

        // Must follow the creation of _form, because the render tree hands this context to
        // EditForm.
        _context = new EditContext(_form);
    }

    /// <summary>
    /// Every row except the last, judged by Index, gets a bottom border. With three rows, index 2
    /// has none.
    /// </summary>
    private string GetWalletWrapperClass(int index)
    {
        return
            $"flex flex-col border-gray-200 {FadeInAnimation[AnimationDuration._300]} {(index != _form!.Wallets.Count - 1 ? "border-b" : string.Empty)}";
    }

    /// <summary>
    /// The notice shows only when four things hold: a lookup has finished, the address is not
    /// empty, the user has not yet answered for that address, and at least one missing chain
    /// remains.
    /// </summary>
    private string GetImportNotificationClass(Wallet wallet)
    {
        if (string.IsNullOrEmpty(wallet.PublicAddress) ||
            wallet.Activity.LoadingValue != LoadingValue.Loaded ||
            wallet.Activity.AddressImportRequest.ContainsKey(wallet.PublicAddress) ||
            !GetMissingBlockchains(wallet).Any())
        {
            return "hidden";
        }

        return
            $"bg-gray-100 rounded p-4 mt-0.5 mb-5.5 {FadeInAnimation[AnimationDuration._300]}";
    }

    private static string ActivityLoadingClass =>
        $"bottom-[0.04rem] {FadeInAnimation[AnimationDuration._300]} flex space-x-1 absolute w-48 left-0 items-center text-sm text-gray-600";

    private const string DeleteIconWrapperClass = "ml-3 w-4 -mt-[3.25rem] md:mt-5";

    private bool _credentialTokenCreated;

    /// <summary>
    /// After a save, DuplicateWalletWarning components get the hidden class. Before that, null
    /// leaves their own styling in place.
    /// </summary>
    private string? DuplicateWalletWarningClass => _credentialTokenCreated ? "hidden" : null;

    /// <summary>
    /// Sequence numbers are literal per call site so Blazor's diffing can match elements between
    /// renders. New markup needs numbers not already used in this builder.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "w-full flex flex-col");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "flex flex-col w-full bg-white z-10");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "flex justify-between items-center pb-5");
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "relative w-full max-w-7xl text-gray-950 text-xl font-semibold");
        builder.AddContent(8, WalletImportTitle);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(9, "\n            ");
        builder.OpenElement(10, "p");
        builder.AddAttribute(11, "class", "text-gray-700 text-base font-normal");
        builder.AddContent(12, FormSubText);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(13, "\n    ");
        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "min-h-96 max-h-[65vh] md:max-h-[73vh] overflow-y-auto -mr-8 pr-8 -ml-2 pt-8 -mt-8");
        builder.OpenComponent<EditForm>(16);
        builder.AddComponentParameter(17, "EditContext", _context);
        builder.AddComponentParameter(18, "class", "ml-2");
        // The child content ignores its EditContext argument and renders BuildFormContent, which
        // reads _form directly.
        builder.AddAttribute(19, "ChildContent", (RenderFragment<EditContext>)(_ => BuildFormContent));
        builder.CloseComponent();
        builder.CloseElement();

        // The import settings panel shows for a parent without child accounts, or once any new row
        // exists. It is left out when only child accounts are listed.
        if (!_form!.SubAccounts.Any() || _form.Wallets.Any())
        {
            builder.OpenElement(150, "div");
            builder.AddMarkupContent(151, "<hr class=\"mt-4 mb-5 border-gray-300\">\n            ");
            builder.OpenComponent<ImportModalSettings>(152);
            builder.AddComponentParameter(153, "OnFormChange",
                                          EventCallback.Factory.Create<ImportModalSettings.ImportSettingsForm>(this, HandleImportSettingsFormChange));
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.OpenElement(154, "div");
        builder.AddAttribute(155, "class", "flex space-x-4 center-items justify-end pt-6");
        builder.OpenComponent<Button>(156);
        builder.AddComponentParameter(157, "DisplayType", DisplayType.Secondary);
        builder.AddComponentParameter(158, "Size", Size.Medium);
        builder.AddComponentParameter(159, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancel));
        builder.AddAttribute(160, "ChildContent", (RenderFragment)(contentBuilder => contentBuilder.AddContent(161, "Cancel")));
        builder.CloseComponent();
        builder.AddMarkupContent(162, "\n        ");
        builder.OpenComponent<Button>(163);
        builder.AddComponentParameter(164, "DisplayType", DisplayType.Primary);
        // While saving, the refresh icon is dropped and the label becomes a spinner. The button is
        // also disabled, so clicks during that time do not dispatch another request.
        builder.AddComponentParameter(165, "PrefixIcon", SubAccountsSaving ? null : (IconType?)IconType.Refresh);
        builder.AddComponentParameter(166, "Size", Size.Medium);
        builder.AddComponentParameter(167, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveCredentials));
        builder.AddComponentParameter(168, "Disabled", SubAccountsSaving);
        builder.AddAttribute(169, "ChildContent", (RenderFragment)(contentBuilder =>
        {
            if (SubAccountsSaving)
            {
                contentBuilder.OpenElement(170, "span");
                contentBuilder.AddContent(171, "Starting import ");
                contentBuilder.OpenComponent<Icon>(172);
                contentBuilder.AddComponentParameter(173, "Type", IconType.Spinner);
                contentBuilder.AddComponentParameter(174, "Size", Size.Small);
                contentBuilder.AddComponentParameter(175, "Spin", true);
                contentBuilder.AddComponentParameter(176, "Fill", Fill.Current);
                contentBuilder.AddComponentParameter(177, "Class", "text-gray-700 ml-2");
                contentBuilder.CloseComponent();
                contentBuilder.CloseElement();
            }
            else
            {
                contentBuilder.AddMarkupContent(178, "<span>Sync Transactions</span>");
            }
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// The FluentValidationValidator connects the EditContext to FluentValidation rules, which
    /// _context.Validate in SaveCredentials then runs. Child-account checkboxes render only when
    /// the parent has children. They are followed by one block per new row and the Add button.
    /// </summary>
    private void BuildFormContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<FluentValidationValidator>(20);
        builder.CloseComponent();

        if (HasExistingWallets)
        {
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "flex flex-col space-y-2 mt-4");
            builder.OpenComponent<Checkbox>(23);
            builder.AddComponentParameter(24, "Value", _form!.SyncAll);
            builder.AddComponentParameter(25, "ValueChanged", EventCallback.Factory.Create<bool>(this, ToggleSelectAll));
            builder.AddComponentParameter(26, "ValueExpression", (Expression<Func<bool>>)(() => _form!.SyncAll));
            builder.AddComponentParameter(27, "Label", "All blockchains");
            builder.CloseComponent();

            // Index is captured per iteration for the toggle handler and also used as the checkbox
            // key.
            foreach (var (index, subAccountElement) in _form!.SubAccounts.Select((item, i) => (i, item)))
            {
                builder.OpenComponent<Checkbox>(28);
                builder.AddComponentParameter(29, "Value", subAccountElement.ShouldSync);
                builder.AddComponentParameter(30, "ValueChanged",
                                              EventCallback.Factory.Create<bool>(this, () => ToggleSelectElement(index)));
                builder.AddComponentParameter(31, "ValueExpression",
                                              (Expression<Func<bool>>)(() => subAccountElement.ShouldSync));
                builder.AddComponentParameter(32, "Label", subAccountElement.Label);
                builder.AddComponentParameter(33, "LabelIconUrl", subAccountElement.Platform?.IconUrl);
                builder.SetKey(index);
                builder.CloseComponent();
            }

            builder.CloseElement();
        }

        foreach (var wallet in _form!.Wallets)
        {
            BuildWallet(builder, wallet);
        }

        builder.OpenElement(140, "div");
        builder.AddAttribute(141, "class", "flex border-gray-200 border-t mt-2 pt-4");
        builder.OpenComponent<Button>(142);
        builder.AddComponentParameter(143, "DisplayType", DisplayType.Link);
        builder.AddComponentParameter(144, "PrefixIcon", IconType.Plus);
        builder.AddComponentParameter(145, "Size", Size.Small);
        builder.AddComponentParameter(146, "Disabled", AddButtonDisabled);
        builder.AddComponentParameter(147, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddCredential));
        builder.AddAttribute(148, "ChildContent",
                             (RenderFragment)(contentBuilder =>
                                 contentBuilder.AddMarkupContent(149, "\n                    Add\n                ")));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Renders one new-address row: chain picker, debounced address input, loading hint, delete
    /// control, duplicate warning, and the import notice with its Not Now and Agree actions.
    /// </summary>
    private void BuildWallet(RenderTreeBuilder builder, Wallet wallet)
    {
        builder.OpenElement(34, "div");
        builder.AddAttribute(35, "class", GetWalletWrapperClass(wallet.Index));
        // Keying by the Wallet instance keeps each input bound to its own row after an earlier row
        // is removed and indices shift.
        builder.SetKey(wallet);
        builder.OpenElement(36, "div");
        builder.AddAttribute(37, "class", "flex items-center");
        builder.OpenElement(38, "div");
        builder.AddAttribute(39, "class", "grid grid-cols-1 gap-0 md:grid-cols-2 md:gap-3 w-full");
        builder.OpenComponent<Select<int, int, SelectOptionData>>(40);
        builder.AddComponentParameter(41, "Placeholder", "Select a blockchain");
        builder.AddComponentParameter(42, "Options", BlockchainOptions);
        builder.AddComponentParameter(43, "OptionsOuterClass", "!fixed");
        builder.AddComponentParameter(44, "For", (Expression<Func<int>>)(() => wallet.BlockchainPlatformId));
        builder.AddComponentParameter(45, "Searchable", true);
        builder.AddComponentParameter(46, "ShowClearButton", false);
        builder.AddComponentParameter(47, "ShowImages", true);
        builder.AddComponentParameter(48, "Required", true);
        builder.AddComponentParameter(49, "Value", wallet.BlockchainPlatformId);
        builder.AddComponentParameter(50, "ValueChanged",
                                      EventCallback.Factory.Create<int>(this, (int value) => wallet.BlockchainPlatformId = value));
        builder.AddComponentParameter(51, "ValueExpression", (Expression<Func<int>>)(() => wallet.BlockchainPlatformId));
        builder.CloseComponent();
        builder.AddMarkupContent(52, "\n\n                            ");
        builder.OpenElement(53, "div");
        builder.AddAttribute(54, "class", "w-full relative");
        builder.OpenComponent<Input>(55);
        builder.AddComponentParameter(56, "Label", "Wallet Address");
        builder.AddComponentParameter(57, "OuterClass", "mt-0 md:mt-4 mb-[1.1rem]");
        builder.AddComponentParameter(58, "For", (Expression<Func<string>>)(() => wallet.PublicAddress));
        builder.AddComponentParameter(59, "InputMode", InputMode.Debounce);
        // Read at render time, so a change to _debounceInterval only reaches the input on the next
        // render.
        builder.AddComponentParameter(60, "DebounceInterval", _debounceInterval);
        builder.AddComponentParameter(61, "OnPaste", EventCallback.Factory.Create<string>(this, () => _debounceInterval = 500));
        builder.AddComponentParameter(62, "OnDebounceIntervalElapsed",
                                      EventCallback.Factory.Create(this, () => HandleAddressChange(wallet)));
        builder.AddComponentParameter(63, "Placeholder", "0x0123456789abcdef0123456789abcdef01234567");
        builder.AddComponentParameter(64, "Value", wallet.PublicAddress);
        builder.AddComponentParameter(65, "ValueChanged",
                                      EventCallback.Factory.Create<string>(this, (string value) => wallet.PublicAddress = value));
        builder.AddComponentParameter(66, "ValueExpression", (Expression<Func<string>>)(() => wallet.PublicAddress));
        builder.CloseComponent();

        if (wallet.Activity.LoadingValue == LoadingValue.Loading)
        {
            builder.OpenElement(67, "div");
            builder.AddAttribute(68, "class", ActivityLoadingClass);
            builder.OpenComponent<Icon>(69);
            builder.AddComponentParameter(70, "Type", IconType.Loader);
            builder.AddComponentParameter(71, "Size", Size.Small);
            builder.AddComponentParameter(72, "Spin", true);
            builder.CloseComponent();
            builder.AddMarkupContent(73, "\n                                        ");
            builder.AddMarkupContent(74, "<span>Searching for blockchain activity...</span>");
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();

        // Delete is offered on every row except the only row of a parent without child accounts.
        // In that case an empty placeholder of the same width keeps the layout aligned.
        if (wallet.Index != 0 || _form!.SubAccounts.Count != 0 || wallet.Index == 0 && _form.Wallets.Count > 1)
        {
            builder.OpenElement(75, "div");
            builder.AddAttribute(76, "class", $"{DeleteIconWrapperClass} cursor-pointer");
            // The lambda reads wallet.Index when clicked, so it uses the renumbered value after
            // earlier removals.
            builder.AddAttribute(77, "onclick",
                                 EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveCredential(wallet.Index)));
            builder.OpenComponent<Icon>(78);
            builder.AddComponentParameter(79, "Type", IconType.Trash);
            builder.AddComponentParameter(80, "Size", Size.Medium);
            builder.AddComponentParameter(81, "Class", "text-danger-300 hover:text-danger-400");
            builder.CloseComponent();
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(82, "div");
            builder.AddAttribute(83, "class", DeleteIconWrapperClass);
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.AddMarkupContent(84, "\n\n                    ");
        builder.OpenComponent<DuplicateWalletWarning>(85);
        builder.AddComponentParameter(86, "Address", wallet.PublicAddress);
        builder.AddComponentParameter(87, "BlockchainPlatformId", (int?)wallet.BlockchainPlatformId);
        builder.AddComponentParameter(88, "Class", DuplicateWalletWarningClass);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(89, "div");
        builder.AddAttribute(90, "class", GetImportNotificationClass(wallet));
        builder.OpenElement(91, "div");
        builder.AddAttribute(92, "class", "flex");
        builder.OpenElement(93, "div");
        builder.AddAttribute(94, "class", "w-11 md:w-9");
        builder.OpenComponent<Icon>(95);
        builder.AddComponentParameter(96, "ViewBox", "0 0 20 20");
        builder.AddComponentParameter(97, "Size", Size.ExtraLarge);
        builder.AddComponentParameter(98, "Type", IconType.InfoCircle);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(99, "\n                        ");
        builder.OpenElement(100, "div");
        builder.AddAttribute(101, "class", "text-base text-gray-950");
        builder.AddMarkupContent(102, "\n                            DorvoVan detected activity with this address on\n");

        // Computed once per render and shared by the tooltip list and the count in the link text.
        var missingBlockchains = GetMissingBlockchains(wallet);

        RenderFragment missingBlockchainsList = listBuilder =>
        {
            listBuilder.OpenElement(103, "ul");
            listBuilder.AddAttribute(104, "class", "list-disc text-left pl-4 pr-2 text-gray-800");

            for (var i = 0; i < missingBlockchains.Count; i++)
            {
                // Lists at most five chains. With eight, items 0 to 4 are shown, and at i equal to
                // 5 the line reads "and 3 more...".
                if (i > 4)
                {
                    listBuilder.OpenElement(105, "div");
                    listBuilder.AddAttribute(106, "class", "text-gray-700");
                    listBuilder.AddContent(107, "and ");
                    listBuilder.AddContent(108, missingBlockchains.Count - i);
                    listBuilder.AddContent(109, " more...");
                    listBuilder.CloseElement();
                    break;
                }

                listBuilder.OpenElement(110, "li");
                // Prefers the platform's description string, then the chain's Label, then its
                // CategoryLabel.
                listBuilder.AddContent(111,
                                       missingBlockchains[i].Platform?.ToDescriptionString() ??
                                       missingBlockchains[i].Label ??
                                       missingBlockchains[i].CategoryLabel);
                listBuilder.CloseElement();
            }

            listBuilder.CloseElement();
        };

        builder.OpenComponent<Tooltip>(112);
        builder.AddComponentParameter(113, "ContentRenderFragment", missingBlockchainsList);
        builder.AddComponentParameter(114, "Placement", Placement.Top);
        builder.AddComponentParameter(115, "WrapperClass", "text-gray-700 cursor-pointer");
        builder.AddAttribute(116, "ChildContent", (RenderFragment)(contentBuilder =>
        {
            contentBuilder.OpenElement(117, "span");
            contentBuilder.AddAttribute(118, "class", "underline decoration-dashed underline-offset-4");
            contentBuilder.AddContent(119, missingBlockchains.Count);
            contentBuilder.AddContent(120, " other blockchains.");
            contentBuilder.CloseElement();
            contentBuilder.AddMarkupContent(121, "\n                                ");
            contentBuilder.OpenComponent<Icon>(122);
            contentBuilder.AddComponentParameter(123, "Type", IconType.ChevronDown);
            contentBuilder.AddComponentParameter(124, "Size", Size.Medium);
            contentBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(125, "\n                            <br>\n                            Would you like to import those as well?\n                        ");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(126, "\n                    ");
        builder.OpenElement(127, "div");
        builder.AddAttribute(128, "class", "flex items-center space-x-4 mt-1");
        builder.OpenElement(129, "div");
        builder.AddAttribute(130, "class", "ml-auto text-base font-semibold cursor-pointer");
        // Declining records false for the address, which hides the notice without adding rows.
        builder.AddAttribute(131, "onclick",
                             EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleImportWalletActivity(wallet, false)));
        builder.AddContent(132, "Not Now");
        builder.CloseElement();
        builder.AddMarkupContent(133, "\n                        ");
        builder.OpenComponent<Button>(134);
        builder.AddComponentParameter(135, "DisplayType", DisplayType.Primary);
        builder.AddComponentParameter(136, "Size", Size.Small);
        builder.AddComponentParameter(137, "OnClick",
                                      EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleImportWalletActivity(wallet, true)));
        builder.AddAttribute(138, "ChildContent", (RenderFragment)(contentBuilder => contentBuilder.AddContent(139, "Agree")));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// NotEmpty on the int id fails for 0, its default, so a row with no chain chosen is rejected
    /// along with an empty address.
    /// </summary>
    public class WalletValidator : AbstractValidator<Wallet>
    {
        public WalletValidator()
        {
            RuleFor(o => o.PublicAddress).NotEmpty().WithMessage("A public address is required to import.");

            RuleFor(o => o.BlockchainPlatformId).NotEmpty();
        }
    }

    /// <summary>
    /// Applies WalletValidator to each new row. Child-account choices and the start date are not
    /// validated here.
    /// </summary>
    public class FormValidator : AbstractValidator<CredentialsForm>
    {
        public FormValidator()
        {
            RuleForEach(o => o.Wallets).SetValidator(new WalletValidator());
        }
    }

    /// <summary>
    /// Extends the lookup result with per-address import answers and a loading flag. The component
    /// replaces instances through with expressions rather than changing them in place.
    /// </summary>
    public record Activity : WalletActivity
    {
        /// <summary>
        /// Keyed by address string. A key present with either true or false means the notice for
        /// that address has been answered.
        /// </summary>
        public IImmutableDictionary<string, bool> AddressImportRequest { get; init; } = ImmutableDictionary<string, bool>.Empty;

        public LoadingValue LoadingValue { get; init; }
    }

    /// <summary>
    /// One editable new-address row. Index mirrors its position in CredentialsForm.Wallets, and
    /// AddCredential, HandleImportWalletActivity and RemoveCredential keep it that way.
    /// </summary>
    public class Wallet
    {
        public string PublicAddress { get; set; } = string.Empty;

        public int BlockchainPlatformId { get; set; }

        public int Index { get; set; }

        public Activity Activity { get; set; } = new Activity();
    }

    public class CredentialsForm
    {
        public bool SyncAll { get; set; }

        /// <summary>
        /// Settable only through SetImportStartDate, which HandleImportSettingsFormChange calls. A
        /// null value is sent as no start date.
        /// </summary>
        public DateTimeOffset? ImportStartDate { get; private set; }

        internal void SetImportStartDate(DateTimeOffset? importStartDate)
        {
            ImportStartDate = importStartDate;
        }

        /// <summary>
        /// Fixed at construction from the parent's child accounts. Only their ShouldSync flags
        /// change afterwards.
        /// </summary>
        public IList<Account> SubAccounts
        {
            get;
            init;
        } = new List<Account>();

        public IList<Wallet> Wallets
        {
            get;
            set;
        } = new List<Wallet>();

        public class Account
        {
            public bool ShouldSync { get; set; }

            public Guid AccountId { get; init; }

            public Platform? Platform { get; init; }

            public string? Address { get; init; }

            /// <summary>
            /// An address of "abc" on a platform named X gives "abc (X)". With no address, only the
            /// platform name is shown.
            /// </summary>
            public string? Label => Address is null ? Platform?.Name : $"{Address} ({Platform?.Name})";
        }
    }
}

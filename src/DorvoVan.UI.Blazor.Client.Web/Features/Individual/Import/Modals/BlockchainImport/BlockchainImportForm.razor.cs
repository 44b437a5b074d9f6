/*
 * Renders a form that links a blockchain wallet address to the account selected in the import
 * state, with the address either typed in by hand or fetched from a web3 provider through a
 * JavaScript call. Both paths end in CreateCredentialToken, which dispatches a Fluxor action
 * carrying the address and the start date chosen in the import settings, then awaits that action's
 * TaskCompletionSource for the outcome. Success invokes OnTokenCreated and marks the token as
 * created, while failure surfaces as an exception whose message becomes the displayed error. The
 * _activeWalletId field and the saving flag of the account's credential resource together block a
 * second connection while one is pending.
 */
using Blazored.FluentValidation;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components;
using static DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.ImportModalSettings;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using System.Linq;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateCredentialToken;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Services;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Newtonsoft.Json;
using System.Collections.Immutable;
using System.Linq.Expressions;
using System.Text.Json.Nodes;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using FluentValidation;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.BlockchainImport;

public partial class BlockchainImportForm : StatefulComponent
    
{
    #region Data
    public class BlockchainImportFormModel
    {
        public string WalletAddress { get; set; }

        /// <summary>
        /// Not bound to an input; HandleImportSettingsFormChange fills it through
        /// SetImportStartDate and CreateCredentialToken reads it, and null sends no start date in
        /// the request.
        /// </summary>
        public DateTimeOffset? ImportStartDate { get; private set; }

        internal void SetImportStartDate(DateTimeOffset? importStartDate)
        {
            ImportStartDate = importStartDate;
        }
    }
    
    public class BlockchainImportFormModelValidator : AbstractValidator<BlockchainImportFormModel>
    {
        public BlockchainImportFormModelValidator()
        {
            // Only the address carries a rule, so the start date may stay null.
            RuleFor(o => o.WalletAddress).NotEmpty();
        }
    }
    
    public record Wallet
    {
        public string DisplayName { get; init; }
        
        public string Id { get; init; }
        
        public string Url { get; init; }
    }
    
    /// <summary>
    /// Shape of the JSON returned by the provider call; ConnectToWallet treats a non-null Error or
    /// a null Address as failure.
    /// </summary>
    public record Web3OnboardResult
    {
        public string Address { get; set; }
        
        public string Error { get; set; }
    }
    #endregion

    #region Properties
    
    #region Services

    [Inject] public IJSRuntimeService JsRuntime {get; set; }
    
    [Inject] public IDispatcher Dispatcher { get; set; }
    
    [Inject] public IState<ImportState> ImportState { get; set; }
    
    [Inject] public IStateLoader<AccountsState> AccountsState { get; set; }
    
    [Inject] public IStateUtils StateUtils { get; set; }
    
    #endregion
    
    #region State
    
    private Guid? SelectedAccountId => ImportState.Value.SelectedAccountId;
    
    /// <summary>
    /// Null when no account is selected or the accounts state holds no credentials for it, in which
    /// case Saving falls back to false.
    /// </summary>
    private Resource<AccountCredentials> AccountCredentialsResource =>
        SelectedAccountId.HasValue && AccountsState.Value.CredentialsByAccount.ContainsKey(SelectedAccountId.Value)
        ? AccountsState.Value.CredentialsByAccount[SelectedAccountId.Value]
        : null;

    /// <summary>
    /// With no selection Guid.Empty is looked up; Note and HeaderMessage use null-conditional
    /// access, so they tolerate a null platform.
    /// </summary>
    private Platform Platform => StateUtils.GetPlatformForAccount(SelectedAccountId ?? Guid.Empty);
    private PlatformNote Note => Platform?.BlockchainImportNote;
    private bool Saving => AccountCredentialsResource?.Saving ?? false;
    
    /// <summary>
    /// Indicates whether a connection to a wallet is in progress, either by connecting to a web3 provider
    /// or by saving a wallet address manually.
    /// </summary>
    private bool ConnectionInProgress => Saving || _activeWalletId is not null;
    
    #endregion

    #region Invocations

    [Parameter] public required Action OnTokenCreated { get; set; }

    #endregion

    #region Lookups
    
    /// <summary>
    /// Only EVM chains mention connecting a wallet, matching the provider buttons built from
    /// _wallets.
    /// </summary>
    private string HeaderMessage =>
      Platform?.IsEvmChain == true
        ? "Paste your " + Platform?.Name + " address or connect your wallet to get started."
        : "Paste your " + Platform?.Name + " address to get started";
    
    /// <summary>
    /// Null when no account is selected or it has no history entry; otherwise only Blockchain
    /// imports are kept, and result.Value may itself be null.
    /// </summary>
    private IEnumerable<global::DorvoVan.UI.State.Features.Individual.Import.Core.Models.ImportHistory> ImportHistory =>
        SelectedAccountId.HasValue && ImportState.Value.ImportHistory.TryGetValue(SelectedAccountId.Value, out var result)
        ? result.Value?
          .Where(o => o.ImportMethodType == ImportMethodType.Blockchain)
        : null;

    /// <summary>
    /// Each Id is passed verbatim to the JavaScript call as the provider ID, and Url is the path of
    /// its button image.
    /// </summary>
    private Wallet[] _wallets =
    [
        new()
        {
            Id = "MetaMask",
            DisplayName = "MetaMask",
            Url = "/assets/individual/import/metamask.png"
        },
        new()
        {
            Id = "Coinbase Wallet",
            DisplayName = "Coinbase Wallet",
            Url = "/assets/individual/import/coinbase-wallet.png"
        },
        new()
        {
            Id = "WalletConnect",
            DisplayName = "WalletConnect",
            Url = "/assets/individual/import/wallet-connect.png"
        }
    ];

    #endregion
    
    #region State
    private EditContext _context;

    private BlockchainImportFormModel _form;
    
    private bool _credentialTokenCreated;

    private string _web3OnboardErrorMessage;
    
    /// <summary>
    /// Id of the wallet (Provider ID) used for the active/pending connection process.
    /// </summary>
    private string _activeWalletId;
    #endregion
    
    #region Methods
    /// <summary>
    /// Retrieves the wallet address for the specified Web3 provider and creates a credential token with it.
    /// </summary>
    /// <param name="walletId">The Web3 provider ID to use. Available options are found in the <see cref="_wallets"/> array.</param>
    private Func<Task> ConnectToWallet(string walletId) => async () =>
    {
        // Returns without re-rendering, so a click during a save or another connection is dropped.
        if (ConnectionInProgress)
        {
            return;
        }

        try
        {
            // Set before the first await so ConnectionInProgress stays true for the whole
            // JavaScript round trip; the finally block clears it on success and failure alike.
            _activeWalletId = walletId;
            // A null JSON node or a false flag both count as a failed connection.
            var (web3OnboardResultJson, web3OnboardOk) = await JsRuntime.GetWalletAddress(walletId);
            if (web3OnboardResultJson is null || !web3OnboardOk)
            {
                throw new Exception("Unable to connect to wallet");
            }
            
            // The System.Text.Json node is turned back into text because Newtonsoft deserializes
            // from a string.
            var web3OnboardResult = JsonConvert.DeserializeObject<Web3OnboardResult>(web3OnboardResultJson.ToString());
            if (web3OnboardResult is null || web3OnboardResult.Error is not null || web3OnboardResult.Address is null)
            {
                throw new Exception(web3OnboardResult?.Error ?? "Unable to connect to wallet");
            }
            
            // The previous error is cleared only once a usable address has arrived.
            _web3OnboardErrorMessage = null;
            await CreateCredentialToken(web3OnboardResult.Address);
        }
        catch (Exception ex)
        {
            // Catches the local throws and failures from CreateCredentialToken alike, so the
            // provider's own Error text is shown when it sent one.
            _web3OnboardErrorMessage = ex.Message;
        }
        finally
        {
            _activeWalletId = null;
        }
        
        // Runs after finally, so the cleared _activeWalletId and any error reach the UI;
        // InvokeAsync puts the re-render on the renderer's context after the awaited JavaScript
        // call.
        await InvokeAsync(StateHasChanged);
    };

    private async Task SaveManuallyInputtedWallet()
    {
        // Runs the validation attached to the EditContext; on invalid input nothing is dispatched.
        if(_context.Validate())
        {
            try
            {
                // A failed dispatch writes the same error field that the wallet path uses.
                await CreateCredentialToken(_form.WalletAddress);
            }
            catch (Exception ex)
            {
                _web3OnboardErrorMessage = ex.Message;
            }
        }
    }
    
    private async Task CreateCredentialToken(string walletAddress)
    {
			 	// Needs a selected account, since SelectedAccountId.Value throws
			 	// InvalidOperationException when none is set.
			 	var request = new CreateCredentialTokenActionRequest()
        {
            AccountId = SelectedAccountId.Value,
            ImportMethod = ImportMethodType.Blockchain,
            ImportStartDate = _form.ImportStartDate,
            CredentialTokens = ImmutableList.Create(new CredentialToken()
            {
                Key = CredentialTokenKeys.BlockchainAddress.ToDescriptionString(),
                Value = walletAddress
            }),
            Result = new TaskCompletionSource<bool>()
        };
        
        Dispatcher.Dispatch(request);
        
        // Suspends until the action's handler sets the result; a faulted source rethrows here and
        // reaches the callers' catch blocks.
        var success = await request.Result.Task;
        
        if (success)
        {
            // The parent callback runs before the flag that hides the duplicate warning is set.
            OnTokenCreated();
            _credentialTokenCreated = true;
        }
        else
        {
            // Both callers rely on this throw: ConnectToWallet and SaveManuallyInputtedWallet turn
            // it into the displayed error.
            throw new Exception("Unable to connect to wallet");
        }
    }

    private void HandleImportSettingsFormChange(ImportSettingsForm importSettingsForm)
    {
        DateTimeOffset? startDate = null;
    
        if (!string.IsNullOrEmpty(importSettingsForm?.StartingDate))
        {
            // StartingDate holds Unix milliseconds as text, so "0" gives the epoch at offset zero;
            // non-numeric text makes long.Parse throw, and an empty or null form clears the date.
            startDate = DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(importSettingsForm.StartingDate));
        }
        
        _form.SetImportStartDate(startDate);
    }
    
    protected override void OnInitialized()
    {
        base.OnInitialized();
        
        _form = new BlockchainImportFormModel();
        // The EditContext wraps the same model instance whose start date CreateCredentialToken
        // later reads from _form.
        _context = new EditContext(_form);
    }

    /// <summary>
    /// After a token is created the duplicate-wallet warning gets the "hidden" class instead of its
    /// margin.
    /// </summary>
    private string DuplicateWalletWarningClass => !_credentialTokenCreated ? "mb-3" : "hidden";
    #endregion
    #endregion
}

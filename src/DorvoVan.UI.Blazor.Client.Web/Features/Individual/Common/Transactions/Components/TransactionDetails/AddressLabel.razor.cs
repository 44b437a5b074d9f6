/*
 * Supplies the code-behind for a Blazor label that shows the counterparty address of one
 * transaction record, using injected account, platform and asset state. It picks a display name by
 * walking from the label's account to its parent account and then falling back to the platform. It
 * builds a block-explorer link from a blockchain id taken from the record's asset or from the
 * other platform. It also checks whether the other address belongs to one of the transaction's own
 * accounts. Copying puts the address on the clipboard through a JS interop service, then shows a
 * success snackbar.
 */
using DorvoVan.Common;
using static DorvoVan.TransactionModel.Classifications;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Global.Platforms.Enums;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Services;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Transaction = DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionDetails;

public partial class AddressLabel : StatefulComponent
{
    #region Injected Services
    
    [Inject]
    public required IStateUtils StateUtils { get; set; }
    
    [Inject]
    public required IJSRuntimeService JsRuntime { get; set; }
    
    [Inject]
    public required ISnackbarService SnackbarService { get; set; }
    
    [Inject]
    public required IState<AccountsState> AccountsState { get; set; }
    
    
    [Inject]
    public required IState<PlatformsState> PlatformState { get; set; }
    
    [Inject]
    public required IState<AssetsState> AssetsState { get; set; }
    
    #endregion
    #region Input Params
    
    [CascadingParameter(Name = "Transaction")]
    public required Transaction Transaction { get; set; }        
    
    [Parameter]
    public required TransactionRecord Record { get; set; }
    
    [Parameter]
    public AddressLabelResource? AddressLabelResource { get; set; }
    
    #endregion
    
    
    #region Computed Properties & Functions
    
    private static string ShortenedAddress(string address)
    {
        // Addresses of 16 characters or fewer are shown whole; longer ones keep the first six and
        // last four characters, so a 42-character address becomes 6 + 3 + 4 = 13 characters.
        if (address.Length <= 16) return address;
        
        var start = address[..6];
        var ellipsis = "...";
        var end = address[^4..];
        return start + ellipsis + end;
    }
    
    private string GetTooltipContent(string name)
    {
        // Records tagged as income are worded as deposits; every other record is worded as a
        // withdrawal.
        string initial = Record.HasTag(Tag.Income) ? "deposit came from" : "withdrawal went to";
        return $"This {initial} your {name} wallet address.";
    }
    
    private IReadOnlyList<Platform> TransactionPlatforms => StateUtils.GetPlatformsForTransaction(Transaction);

    private string? BlockchainExplorerBaseUrl
    {
        get
        {
            // If there is not a platform associated with the other address, we need to do a few conditional checks
            int? blockchain = Record.OtherPlatformId is null
                // For a token transfer, aka the Asset is on a supported blockchain
                ? (int?)AssetsState.Value.GetAsset(Record.Asset)?.BlockchainId
                // OR we need to reroute to the OtherPlatformId because the token Asset is on a supported blockchain,
                // BUT the blockchain wasn't associated with the Record Asset
                : PlatformState.Value.Platforms.TryGetValue(Record.OtherPlatformId.Value, out var platform)
                    ? (int?)platform.GetBlockchain()
                    : null;
            
            // When no blockchain id was found, -1 is used as the lookup key, and any key without
            // an entry yields a null base URL.
            return Constants.BlockchainAddressExplorerLinks.GetValueOrDefault(blockchain ?? -1);
        }
    }

    /// <summary>
    /// The link is the base URL with the raw address appended, so it exists only when both parts
    /// are known.
    /// </summary>
    private string? BlockchainExplorerUrl =>
        BlockchainExplorerBaseUrl is null || Record.Address is null
            ? null
            : BlockchainExplorerBaseUrl + Record.Address;

    /// <summary>
    /// Copies the other address to the clipboard when the copy icon is clicked
    /// </summary>
    private async Task CopyOtherAddressToClipBoard()
    {
        // A null or empty address returns early, so no snackbar appears unless something was
        // copied.
        if (String.IsNullOrEmpty(Record.Address)) return;

        await JsRuntime.CopyToClipboard(Record.Address);
        SnackbarService.Add("Wallet Address Copied", DisplayType.Success);
    }
    
    private bool OtherAddressMatchesAccountAddress
    {
        get
        {
            var platformType = TransactionPlatforms.FirstOrDefault()?.Type;
            // The match is checked only when exactly one platform is tied to the transaction and
            // it is a blockchain; with zero platforms the type is null and the result is false.
            if (platformType is not PlatformType.Blockchain || TransactionPlatforms.Count() > 1)
                return false;

            // Only accounts with an entry in CredentialsByAccount are kept, so the indexer below
            // never looks up a missing key.
            var accounts = StateUtils.GetAccountsForTransaction(Transaction)
                .Where(acc => AccountsState.Value.CredentialsByAccount.ContainsKey(acc.Id));
            
            // Get account addresses
            var accountAddresses = new List<string>();
            foreach (var acc in accounts)
            {
                // Collects the non-null token values whose key equals the blockchain-address
                // description; a null credential value makes the whole chain null, which is
                // replaced by an empty list below.
                var addresses = AccountsState.Value.CredentialsByAccount[acc.Id].Value?.CredentialTokens
                    .Where(ct => ct.Key == CredentialTokenKeys.BlockchainAddress.ToDescriptionString() && ct.Value is not null)
                    .Select(ct => ct.Value).ToList();

                addresses ??= [];
                accountAddresses.AddRange(addresses);
            }

            // The comparison is against OtherAddress and ignores letter case under the current
            // culture, so addresses that differ only in case still match.
            return accountAddresses
                .Any(address => String.Equals(address, Record.OtherAddress, StringComparison.CurrentCultureIgnoreCase));
        }
    }

    private Guid? AccountId => AddressLabelResource?.AddressLabel?.AccountId;
    private Account? Account => AccountId is not null
        ? AccountsState.Value.Accounts.GetValueOrDefault(AccountId.Value)
        : null;

    private Account? ParentAccount
    {
        get
        {
            // With no account or no parent id, the result is null, and the display name falls
            // through to the next choice.
            var parentAccountId = Account?.ParentAccountId;
            return parentAccountId is not null
                ? AccountsState.Value.Accounts.GetValueOrDefault(parentAccountId.Value)
                : null;
        }
    }
    
    /// <summary>
    /// The name is taken from the parent account first, then the account, then the platform, and
    /// otherwise it is the empty string.
    /// </summary>
    private string DisplayName => ParentAccount?.Name ?? Account?.Name ?? Platform?.Name ?? string.Empty;

    /// <summary>
    /// The account's platform takes priority over the PlatformId stored on the label itself.
    /// </summary>
    private int? PlatformId => Account?.PlatformId ?? (int?)AddressLabelResource?.AddressLabel?.PlatformId;
    private Platform? Platform => PlatformId is not null
        ? PlatformState.Value.Platforms.GetValueOrDefault(PlatformId.Value)
        : null;
    
    #endregion
}

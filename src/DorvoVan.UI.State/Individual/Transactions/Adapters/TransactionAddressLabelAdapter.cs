/*
 * Converts a wallet label response from the transaction service into a local AddressLabel, copying
 * address, name and account id, casting the blockchain id and matching the platform by name.
 */
using DorvoVan.Common;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using SupportedPlatform = DorvoVan.Common.SupportedPlatform;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

using Blockchain = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;

/// <summary>
/// Maps wallet address labels from the transaction service into local state.
/// </summary>
public class TransactionAddressLabelAdapter
    : IAdapter<AddressLabel, GetIndividualWalletLabelResponse>
{
    /// <summary>
    /// The blockchain id is cast by numeric value, so an id with no matching Blockchain member
    /// passes through as an undefined value rather than failing.
    /// </summary>
    public AddressLabel ToLocal(GetIndividualWalletLabelResponse remote)
    {
        // PlatformId's text is compared case-insensitively with each SupportedPlatform name. With
        // no match, FirstOrDefault yields the enum's zero value, not null; null comes only from a
        // missing PlatformId.
        return new AddressLabel
        {
            BlockchainId = (Blockchain)remote.BlockchainId,
            Address = remote.Address,
            Name = remote.Name,
            PlatformId = remote.PlatformId.HasValue
                ? Enum.GetValues(typeof(SupportedPlatform)).Cast<SupportedPlatform>()
                    .FirstOrDefault(platform =>
                        string.Compare(platform.ToString(),
                            remote.PlatformId.ToString(),
                            StringComparison.OrdinalIgnoreCase) == 0)
                : (SupportedPlatform?)null,
            AccountId = remote.PlatformAccountId,
        };
    }

    public GetIndividualWalletLabelResponse ToRemote(AddressLabel local)
    {
        throw new NotImplementedException();
    }
}

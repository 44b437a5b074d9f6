/*
 * Converts an address label from the blockchain importer service into the local label. Id, address
 * and name are copied, the blockchain id is cast to a nullable enum, and the platform is matched
 * by name.
 */
using ApiClient = DorvoVan.UI.API.Clients.BlockchainImporterService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

public class BlockchainAddressLabelAdapter : IAdapter<AddressLabel, ApiClient.AddressLabel> 
{
    /// <summary>
    /// The blockchain id is cast directly, so both enums must keep the same numeric values. The
    /// platform is found by comparing each SupportedPlatform name with the remote id's text,
    /// ignoring case, so text 'abc' matches a member named 'Abc'. With no match, FirstOrDefault
    /// returns the enum's default value, not null.
    /// </summary>
    public AddressLabel ToLocal(ApiClient.AddressLabel remote)
        => new()
           {
               Id = remote.Id,
               BlockchainId = (Global.Assets.Enums.Blockchain?)remote.BlockchainId,
               Address = remote.Address,
               Name = remote.Name,
               PlatformId = Enum.GetValues(typeof(DorvoVan.Common.SupportedPlatform)).Cast<DorvoVan.Common.SupportedPlatform>().FirstOrDefault(platform => string.Compare(platform.ToString(), remote.PlatformId.ToString(), StringComparison.OrdinalIgnoreCase) == 0)
           };

    public ApiClient.AddressLabel ToRemote(AddressLabel local)
        => throw new NotImplementedException();
}

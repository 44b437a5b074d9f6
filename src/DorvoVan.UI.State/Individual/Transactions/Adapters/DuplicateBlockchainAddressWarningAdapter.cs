/*
 * Builds the local duplicate-address warning from the remote one. An injected severity adapter
 * supplies the display type, and IStateUtils looks up the platform used in the name. The display
 * name and id both come from the first platform account's platform and the blockchain address.
 */
using ApiClient = DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Services;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

public class DuplicateBlockchainAddressWarningAdapter : IAdapter<DuplicateBlockchainAddressWarning, ApiClient.DuplicateBlockchainAddressWarning> 
{
    private readonly IAdapter<DisplayType, ApiClient.WarningSeverity> _severityAdapter;
    private readonly IStateUtils _stateUtils;

    public DuplicateBlockchainAddressWarningAdapter(IAdapter<DisplayType, ApiClient.WarningSeverity> severityAdapter,
                                                    IStateUtils                                      stateUtils)
    {
        _severityAdapter = severityAdapter;
        _stateUtils      = stateUtils;
    }

    public DuplicateBlockchainAddressWarning ToLocal(ApiClient.DuplicateBlockchainAddressWarning remote)
    {
        // Only the first platform account decides the platform name, and First throws if the list
        // is empty. An unknown platform makes the null-conditional give null, which interpolates
        // as nothing and gives "Duplicate  Address".
        var displayName = $"Duplicate {_stateUtils.GetPlatformForAccount(remote.PlatformAccountIds.First())?.Name} Address";
        // The id joins the address and the display name. For example, address 'abc' with
        // 'Duplicate X Address' gives 'abcDuplicate X Address', so two warnings for the same
        // address and platform get the same id.
        var id = $"{remote.BlockchainAddress}{displayName}";
        
        // Severity is cast straight across, so the two severity enums must keep matching numeric
        // values. Turning the account ids into a set drops any repeats.
        return new DuplicateBlockchainAddressWarning
               {
                   Severity = (Enums.WarningSeverity)remote.Severity,
                   DisplayType = _severityAdapter.ToLocal(remote.Severity),
                   DisplayName = displayName,
                   BlockchainAddress = remote.BlockchainAddress,
                   PlatformAccountIds =
                       remote.PlatformAccountIds.ToImmutableHashSet(),
                   Id = id
               };
    }

    public ApiClient.DuplicateBlockchainAddressWarning ToRemote(DuplicateBlockchainAddressWarning local)
        => throw new NotImplementedException();
}

using DorvoVan.UI.State.Abstractions;
using TransactionsServiceClientSharedSymbolSettings =
    DorvoVan.UI.API.Clients.TransactionsService.SharedSymbolSetting;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Adapters;

public class AssetMapAdapter
        : IAdapter<Models.AssetMap, TransactionsServiceClientSharedSymbolSettings>
{
    private readonly IAdapter<Models.SettingsFilter, API.Clients.TransactionsService.SettingsFilter>
            _settingsFilterAdapter;

    public AssetMapAdapter(
            IAdapter<Models.SettingsFilter, API.Clients.TransactionsService.SettingsFilter>
                    settingsFilterAdapter)
    {
        _settingsFilterAdapter = settingsFilterAdapter;
    }

    /// <summary>
    /// Convert a transaction service platform asset mapping from remote (gRPC) to its local equivalent
    /// </summary>
    /// <param name="remote">transaction service platform asset mapping</param>
    /// <returns>Local mapping</returns>
    public Models.AssetMap ToLocal(TransactionsServiceClientSharedSymbolSettings remote)
    {
        // The remote mapping carries platform and account ids as flat fields, so they are wrapped
        // into a remote filter first to reuse the filter adapter for the local conversion.
        Models.SettingsFilter settingsFilter = _settingsFilterAdapter.ToLocal(
                new API.Clients.TransactionsService.SettingsFilter
                {
                        PlatformIds = remote.PlatformIds,
                        PlatformAccountIds = remote.PlatformAccountIds
                }
        );

        return new()
               {
                       Id = remote.Id,
                       AssetId = remote.AssetId,
                       TickerSymbol = remote.TickerSymbol,
                       SettingsFilter = settingsFilter
               };
    }

    /// <summary>
    /// Convert a transaction service platform asset mapping from local  to its remote (gRPC) equivalent
    /// </summary>
    /// <param name="local">platform asset mapping</param>
    /// <returns>transaction service platform asset mapping</returns>
    public TransactionsServiceClientSharedSymbolSettings ToRemote(Models.AssetMap local)
    {
        // Reverse of ToLocal: the local filter is converted once and its two id lists are
        // flattened back onto the remote mapping.
        API.Clients.TransactionsService.SettingsFilter settingsFilter =
                _settingsFilterAdapter.ToRemote(local.SettingsFilter);
        return new()
               {
                       AssetId = local.AssetId,
                       Id = local.Id,
                       TickerSymbol = local.TickerSymbol,
                       PlatformIds = settingsFilter.PlatformIds,
                       PlatformAccountIds = settingsFilter.PlatformAccountIds
               };
    }
}

using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using static DorvoVan.UI.Common.Extensions.StringExtensions;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters.ReportService;

public class AssetValueAdapter : IAdapter<AssetValue, API.Clients.ReportService.AssetValue>
{
    public AssetValue ToLocal(API.Clients.ReportService.AssetValue remote)
    {
        return new AssetValue(remote.AssetId, remote.Value.ToDouble());
    }

    public API.Clients.ReportService.AssetValue ToRemote(Models.AssetValue local)
    {
        // Always throws.
        throw new NotSupportedException();
    }
}

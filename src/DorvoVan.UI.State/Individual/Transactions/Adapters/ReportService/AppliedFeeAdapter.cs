using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using static DorvoVan.UI.Common.Extensions.StringExtensions;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters.ReportService;

public class AppliedFeeAdapter : IAdapter<AppliedFee, API.Clients.ReportService.AppliedFee>
{
    public AppliedFee ToLocal(API.Clients.ReportService.AppliedFee remote)
    {
        return new AppliedFee(AssetId: remote.AssetId, Value: remote.Value.ToDouble(), Destination: remote.Destination);
    }

    /// <summary>
    /// Only ToLocal works; this always throws.
    /// </summary>
    public API.Clients.ReportService.AppliedFee ToRemote(AppliedFee local)
    {
        throw new NotSupportedException();
    }
}

/*
 * Turns a closing position from the report service into a local EndOfYearPosition. The acquisition
 * date becomes Timestamp, the asset is copied as it is, and the amount and cost basis become
 * doubles as the remaining amount and remaining cost basis.
 */
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.Common.Extensions;

namespace DorvoVan.UI.State.Features.Individual.Report.Adapters;

public class EndOfYearPositionAdapter : IAdapter<EndOfYearPosition, AssetClosingPositionDto>
{
    public EndOfYearPosition ToLocal(AssetClosingPositionDto remote) =>
        new()
        {
            Timestamp = remote.AcquisitionDate,
            AmountRemaining = remote.Amount.ToDouble(),
            RemainingCostBasis = remote.CostBasis.ToDouble(),
            Asset = remote.Asset
        };

    public AssetClosingPositionDto ToRemote(EndOfYearPosition local)
    {
        throw new NotImplementedException();
    }
}

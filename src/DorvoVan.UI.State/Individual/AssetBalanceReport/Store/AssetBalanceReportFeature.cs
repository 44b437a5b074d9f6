/*
 * Registers the asset balance report state slice with Fluxor under a display name, starting it
 * from the state type's empty value.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;

public class AssetBalanceReportFeature : Feature<AssetBalanceReportState>
{
    public override string GetName()
    {
        return "Individual - Asset Balance Report";
    }

    protected override AssetBalanceReportState GetInitialState()
    {
        return AssetBalanceReportState.Empty;
    }
}

/*
 * Registers ReportState as a Fluxor feature under a fixed name, starting from ReportState.Empty.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Store;

public class ReportFeature : Feature<ReportState>
{
    public override string GetName() => "Individual - Report - Core";

    protected override ReportState GetInitialState() => ReportState.Empty;
}

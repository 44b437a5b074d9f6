/*
 * Sections that can appear in the report side pane.
 */
namespace DorvoVan.UI.State.Features.Individual.Report.Enums;

public enum SidePaneElement
{
    UsageAndPlan,
    BasicInformation,
    TaxChecklist,
    ReportDownloads,
    AffiliateProgram,
    Help
}

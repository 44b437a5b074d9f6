/*
 * Holds the outcome of the report-purchase modal: either a canceled marker from the bool
 * constructor, or a completed result with canceled set to false that carries the tax year text.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.Common;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.ReportPurchaseModal;

public class ReportPurchaseResult : CancelableResult
{
    public ReportPurchaseResult(bool canceled) : base(canceled)
    {
    }

    public ReportPurchaseResult(string taxYear) : base(canceled: false)
    {
        this.TaxYear = taxYear;
    }

    public string? TaxYear { get; set; }
}

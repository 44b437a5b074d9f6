/*
 * Payload for a clicked summary row: value key, label with colon, optional amount and
 * classifications.
 */
using DorvoVan.Numerics;
using DorvoVan.TransactionModel;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary;

public record ReportSummaryDetails(
    string Type,
    string Name,
    BigDecimal? Value = null,
    IEnumerable<Classification>? Classifications = null);

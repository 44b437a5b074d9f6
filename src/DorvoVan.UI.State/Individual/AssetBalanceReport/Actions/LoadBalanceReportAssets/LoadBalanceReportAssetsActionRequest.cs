/*
 * Request to fetch the report's assets for the given individual id.
 */
namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReportAssets;

public record LoadBalanceReportAssetsActionRequest(Guid IndividualId);

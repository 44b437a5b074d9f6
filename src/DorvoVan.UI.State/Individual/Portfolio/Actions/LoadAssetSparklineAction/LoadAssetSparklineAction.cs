/*
 * Plain records carrying an asset id; one of them also holds a sparkline string.
 */
namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetSparklineAction;

public record LoadAssetSparklineAction(string AssetId, string SvgSparkline);

public record LoadAssetSparklineRequest(string AssetId);

public record LoadAssetSparklineRequestFailed(string AssetId);

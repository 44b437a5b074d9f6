/*
 * Registers the asset state slice with Fluxor under a display name, starting from the empty state.
 */
namespace DorvoVan.UI.State.Features.Global.Assets.Store;

using Fluxor;

public class AssetsFeature : Feature<AssetsState>
{
	public override string GetName() => "Global - Assets";

	protected override AssetsState GetInitialState() => AssetsState.Empty;
}

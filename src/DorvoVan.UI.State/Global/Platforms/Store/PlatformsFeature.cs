/*
 * Registers the Fluxor feature "Global - Platforms", which starts from PlatformsState.Empty.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Platforms.Store;

public class PlatformsFeature : Feature<PlatformsState>
{
    public override string GetName() => "Global - Platforms";

    protected override PlatformsState GetInitialState()
        => PlatformsState.Empty;
}

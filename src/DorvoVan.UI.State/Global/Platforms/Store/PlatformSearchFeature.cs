/*
 * Registers the Fluxor store feature "Global - Platforms - Search", whose state starts as a
 * default PlatformSearchState.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Platforms.Store;

public class PlatformSearchFeature : Feature<PlatformSearchState>
{
    public override string GetName()
        => "Global - Platforms - Search";

    protected override PlatformSearchState GetInitialState()
        => new();
}

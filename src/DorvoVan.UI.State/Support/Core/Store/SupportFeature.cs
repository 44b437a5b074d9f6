/*
 * Registers the support state slice with Fluxor under a display name and starts it from
 * SupportState.Empty.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Support.Core.Store;

public class SupportFeature : Feature<SupportState>
{
    public override string GetName()
    {
        return "Support - Core";
    }

    protected override SupportState GetInitialState()
    {
        return SupportState.Empty;
    }
}

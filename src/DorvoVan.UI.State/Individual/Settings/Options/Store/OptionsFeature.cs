/*
 * Registers the options settings slice with Fluxor under a fixed name, starting from
 * OptionsState.Empty.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Options.Store;

public class OptionsFeature : Feature<OptionsState>
{
    public const string StateName = $"Individual - Settings - Options";

    public override string GetName() => StateName;

    protected override OptionsState GetInitialState() => OptionsState.Empty;
}

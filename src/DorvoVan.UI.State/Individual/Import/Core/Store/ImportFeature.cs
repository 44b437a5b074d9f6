/*
 * Registers the import state slice with Fluxor under a display name, starting from
 * ImportState.Empty.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Store;

public class ImportFeature : Feature<ImportState>
{
    public override string GetName() => "Individual - Import - Core";

    protected override ImportState GetInitialState() => ImportState.Empty;
}

/*
 * Immutable description of one import method, pairing its type with a display name and
 * description.
 */
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;

namespace DorvoVan.UI.State.Features.Global.Assets.Models;

public record PlatformImportMethod
{
    public ImportMethodType ImportMethodType { get; init; }
    
    public string Name { get; init; }

    public string Description { get; init; }
}

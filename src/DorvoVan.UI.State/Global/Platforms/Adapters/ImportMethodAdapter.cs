/*
 * Translates import methods between the local ImportMethodType enum and the integer codes used
 * remotely. The codes are single powers of two from 1 to 32.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;

namespace DorvoVan.UI.State.Features.Global.Platforms.Adapters;

public class ImportMethodAdapter : IAdapter<ImportMethodType, int>
{
    /// <summary>
    /// Any code outside the six listed throws ArgumentOutOfRangeException, including combinations
    /// such as 3 (File plus API) and 0. Callers must not pass combined values.
    /// </summary>
    public ImportMethodType ToLocal(int remote) =>
        remote switch
        {
            1 => ImportMethodType.File,
            2 => ImportMethodType.API,
            4 => ImportMethodType.OAuth,
            8 => ImportMethodType.Blockchain,
            16 => ImportMethodType.Partner,
            32 => ImportMethodType.Manual,
            _ => throw new ArgumentOutOfRangeException(nameof(remote), remote, null)
        };

    /// <summary>
    /// This is the exact inverse of ToLocal, so a round trip returns the original value. An
    /// undefined enum value cast from an int throws rather than producing a code.
    /// </summary>
    public int ToRemote(ImportMethodType local) =>
        local switch
        {
            ImportMethodType.File => 1,
            ImportMethodType.API => 2,
            ImportMethodType.OAuth => 4,
            ImportMethodType.Blockchain => 8,
            ImportMethodType.Partner => 16,
            ImportMethodType.Manual => 32,
            _ => throw new ArgumentOutOfRangeException(nameof(local), local, null)
        };
}

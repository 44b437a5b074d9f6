namespace DorvoVan.UI.State.Infrastructure.Loading.Models;

public enum LoadingValue
{
    /// <summary>
    /// Unloaded is 0, so a new state starts out unloaded.
    /// </summary>
    Unloaded,
    Loading,
    Loaded,
    /// <summary>
    /// Loading again while the earlier loaded values are kept.
    /// </summary>
    Reloading
}

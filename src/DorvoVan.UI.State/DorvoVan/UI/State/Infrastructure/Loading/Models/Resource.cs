/*
 * Holds a value together with its loading status and its saving and deleting flags. Fetching is
 * true only while loading with neither flag set.
 */
namespace DorvoVan.UI.State.Infrastructure.Loading.Models;

public record Resource<T>
{
    public T Value { get; set; }
    public LoadingValue LoadingValue { get; set; }
    public bool Deleting { get; init; }
    public bool Saving { get; init; }

    public bool Fetching => LoadingValue == LoadingValue.Loading && Deleting is false && Saving is false;
}

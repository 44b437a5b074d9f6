/*
 * Reads whole states or single named properties asynchronously, and stores a chosen list of
 * properties from a Fluxor feature.
 */
using Fluxor;

namespace DorvoVan.UI.State.Infrastructure.Services.StateStorage;

public interface IStateStorageService
{
    Task<T> GetStateAsync<T>();

    Task<T> GetPropertyFromStateAsync<T>(string reportName, string propertyName);

    Task SetStateAsync(IFeature feature, List<System.Reflection.PropertyInfo> properties);
}

/*
 * Saves Fluxor feature state to browser local storage as JSON through Newtonsoft, keyed by the
 * state type's simple name. SetStateAsync serializes a feature's current state but, through
 * CustomResolver, writes only the properties in the list it is given. GetStateAsync reads a whole
 * stored entry back into T, and GetPropertyFromStateAsync reads one top-level property from an
 * entry named by the caller. Read failures are logged and yield default; a failed single-property
 * read also removes that entry from storage.
 */
using Blazored.LocalStorage;
using Fluxor;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System.Reflection;

namespace DorvoVan.UI.State.Infrastructure.Services.StateStorage;

public class StateStorageService : IStateStorageService
{
    private readonly ILocalStorageService _localStorage;
    private readonly ILogger<StateStorageService> _logger;

    public StateStorageService(
        ILocalStorageService localStorage,
        ILogger<StateStorageService> logger)
    {
        _localStorage = localStorage;
        _logger = logger;
    }

    public async Task<T?> GetStateAsync<T>()
    {
        // The key is typeof(T).Name, matching the GetStateType().Name key used when saving, so two
        // state types with the same simple name in different namespaces share one entry.
        string json = await _localStorage.GetItemAsStringAsync(typeof(T).Name);

        // A null or empty value means nothing is stored, so default is returned without parsing.
        if (string.IsNullOrEmpty(json))
        {
            return default;
        }

        try
        {
            // MissingMemberHandling.Ignore lets JSON with properties T lacks still load; because
            // only selected properties are saved, members absent from the JSON keep whatever T's
            // construction gives them.
            JsonSerializerSettings settings = new()
            {
                NullValueHandling = NullValueHandling.Ignore,
                Formatting = Formatting.Indented,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };
            object? deserializeObj = JsonConvert.DeserializeObject(
                json,
                typeof(T),
                settings);
            if (deserializeObj is not null)
            {
                // The type test guards the cast; an object of another type yields default.
                return deserializeObj is T value ? value : default;
            }
        }
        catch (Exception ex)
        {
            // Unlike the single-property read, a failure here leaves the stored entry in place.
            LogException(ex);
        }

        return default;
    }

    public async Task<T?> GetPropertyFromStateAsync<T>(string stateName, string propertyName)
    {
        try
        {
            string json = await _localStorage.GetItemAsStringAsync(stateName);

            if (string.IsNullOrEmpty(json))
            {
                return default;
            }

            // Parse expects the stored text to be a JSON object; an array or invalid text throws
            // and goes to the catch, which removes the entry.
            var jObject = JObject.Parse(json);
            // JObject key lookup is case-sensitive, so propertyName must match the saved property
            // name exactly.
            if (!jObject.ContainsKey(propertyName))
            {
                return default;
            }

            var valueObj = jObject.GetValue(propertyName);
            if (valueObj is null)
            {
                return default;
            }

            // Value<T> converts the token; a token that cannot convert to T throws and also leads
            // to removal of the entry.
            return valueObj.Value<T>();
        }
        catch (Exception ex)
        {
            LogException(ex);
            // Removing the entry means unreadable state is not parsed again on the next read; a
            // failure to remove is only logged.
            await RemoveFromLocalStorage(stateName);
        }

        return default;
    }

    private async Task RemoveFromLocalStorage(string stateName)
    {
        try
        {
            await _localStorage.RemoveItemAsync(stateName);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    public async Task SetStateAsync(IFeature feature, List<PropertyInfo> properties)
    {
        var state = feature.GetState();
        JsonSerializerSettings settings = new()
        {
            NullValueHandling = NullValueHandling.Ignore,
            Formatting = Formatting.Indented,
            ContractResolver = new CustomResolver(properties)
        };

        // Properties left out by the resolver and null values are both omitted, so the saved JSON
        // holds only listed, non-null properties.
        string json = JsonConvert.SerializeObject(state, settings);
        await _localStorage.SetItemAsStringAsync(feature.GetStateType().Name, json);
    }

    private void LogException(Exception ex)
    {
        _logger.LogError(ex, "Exception");
    }
}

public class CustomResolver : DefaultContractResolver
{
    private readonly List<PropertyInfo> _properties;

    public CustomResolver(List<PropertyInfo> properties)
    {
        _properties = properties;
    }

    protected override JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
    {
        var property = base.CreateProperty(member, memberSerialization);

        // Names are compared with the JSON property name, e.g. a list holding only Filter saves
        // {"Filter": ...} and drops every other property; ShouldSerialize returning false keeps
        // the property in the contract but skips writing it.
        if (_properties.All(x => x.Name != property.PropertyName))
        {
            property.ShouldSerialize = (_) => false;
        }

        return property;
    }
}

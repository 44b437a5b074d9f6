/*
 * Makes Json.NET skip properties whose value is an empty collection, by wrapping each property's
 * ShouldSerialize so any earlier condition still applies and emptiness is checked per object.
 */
using System.Reflection;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace DorvoVan.UI.State.Helpers;

public class EmptyCollectionContractResolver : DefaultContractResolver
{
    protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
    {
        var property = base.CreateProperty(member, memberSerialization);
        // Captured first so the new lambda calls the earlier predicate rather than itself.
        var shouldSerialize = property.ShouldSerialize;

        property.ShouldSerialize = obj =>
        {
            return (shouldSerialize == null || shouldSerialize(obj)) && !IsEmptyCollection(property, obj);
        };

        return property;
    }

    private static bool IsEmptyCollection(JsonProperty property, object target)
    {
        var value = property.ValueProvider?.GetValue(target);

        if (value is System.Collections.ICollection collection && collection.Count == 0)
        {
            return true;
        }

        // Enumerables that aren't ICollection count as empty only when a reflected Count property
        // returns 0; null values are kept.
        if (!typeof(System.Collections.IEnumerable).IsAssignableFrom(property.PropertyType))
        {
            return false;
        }

        return value is not null && property.PropertyType.GetProperty("Count")?.GetValue(value, null) is 0;
    }
}

/*
 * Logs every dispatched action at Information level before it goes on through the pipeline. The
 * log line is the action's type name followed by its generic argument names. An indented JSON dump
 * is appended unless the name matches an excluded entry. Serialization skips nulls, reference
 * loops, and delegate and task properties, and it swallows member errors. Any other failure is
 * turned into a message instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Fluxor;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace DorvoVan.UI.State.Infrastructure.Middleware;

public class LoggingMiddleware : Fluxor.Middleware
{
    private readonly ILogger<LoggingMiddleware> _logger;
    
    private static readonly HashSet<string> _excludedActionNames = new HashSet<string>
    {
        "LoadSettingsOptionsAction",
        "LoadPlatformsAction",
        "LoadAccountsRequestAction",
        "LoadAccountsAction",
    };

    public LoggingMiddleware(ILogger<LoggingMiddleware> logger)
    {
        _logger = logger;
    }

    public override void BeforeDispatch(object action)
    {
        base.BeforeDispatch(action);
        _logger.LogInformation("{ObjectInfo}", ObjectInfo(action));
    }

    private static string ObjectInfo(object obj)
    {
        try
        {

            var jsonSerializerSettings = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                Formatting = Formatting.Indented,
                ContractResolver = new ExcludeActionPropertiesResolver(),
                Error = (sender, evt) =>
                {
                    // Marks each member error as handled, so the serializer skips that member and
                    // goes on instead of throwing.
                    evt.ErrorContext.Handled = true;
                },
            };

            // Starts from the type name and appends each generic argument's name; for example,
            // UnloadStateAction`1 over AccountsState gives "UnloadStateAction`1, AccountsState".
            var actionNameParts = obj.GetType()
                .GenericTypeArguments
                .Aggregate(
                    ImmutableArray.Create(obj.GetType().Name),
                    (agg, t) => agg.Add(t.Name)
                );

            var actionName = string.Join(", ", actionNameParts);

            // Matching is by substring, so an excluded name also suppresses the JSON for any
            // action whose joined name contains it, including through a generic argument name.
            var res = _excludedActionNames.Any(excludedAction => actionName.Contains(excludedAction))
                ? actionName
                : actionName + " - " + JsonConvert.SerializeObject(obj, jsonSerializerSettings);

            return res;

        }
        catch (Exception e)
        {
            // A serialization or reflection failure still gives a log line naming the type and the
            // error message.
            return $"Could not serialize {obj.GetType().Name}: " + e.Message;
        }
    }

    private class ExcludeActionPropertiesResolver : DefaultContractResolver
    {
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            var properties = base.CreateProperties(type, memberSerialization);
            // Delegate-typed properties such as callbacks are left out of the JSON, and so are tasks
            // (an action's result source): reading a pending task's Result blocks the dispatch.
            return properties.Where(p => !typeof(Delegate).IsAssignableFrom(p.PropertyType)
                && !typeof(System.Threading.Tasks.Task).IsAssignableFrom(p.PropertyType)).ToList();
        }
    }
}

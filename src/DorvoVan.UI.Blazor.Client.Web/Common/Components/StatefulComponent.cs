/*
 * Base Fluxor component that re-renders whenever any of its state loaders reports a change. On
 * initialization a SubscriptionManager finds every public instance property typed as IStateLoader
 * and subscribes to each with a callback that calls StateHasChanged through InvokeAsync. It keeps
 * the returned subscriptions until DisposeAsync releases them. Getter delegates are compiled once
 * per concrete component type and shared through a static cache, and StatefulLayout reuses the
 * same manager.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Common.Components;

using System.Reflection;
using Fluxor.Blazor.Web.Components;
using UI.State.Infrastructure.Loading.Abstractions;

public class StatefulComponent : FluxorComponent, IAsyncDisposable
{
    [Inject]
    public ILogger<StatefulComponent> Logger { get; set; } = null!;

    private SubscriptionManager _subscriptionManager = null!;

    protected override void OnInitialized()
    {
        base.OnInitialized();
        _subscriptionManager = new SubscriptionManager();
        // Runs after parameters and injected properties are set, so each loader property must
        // already be non-null here or the Subscribe call throws. InvokeAsync moves the re-render
        // onto the renderer's context.
        _subscriptionManager.SubscribeToLoaders(this, () => InvokeAsync(StateHasChanged));
    }

    public async ValueTask DisposeAsync()
    {
        await DisposeAsyncCore(true);
        // Loader subscriptions are released first, then the base Dispose runs.
        Dispose();
        GC.SuppressFinalize(this);
    }

    protected virtual ValueTask DisposeAsyncCore(bool disposing)
    {
        // The null check covers disposal of a component whose OnInitialized never ran.
        _subscriptionManager?.Dispose();
        return ValueTask.CompletedTask;
    }

    public class SubscriptionManager : IDisposable
    {
        private readonly List<IDisposable> _subs = [];

        // since we can have many instances of the same component, dynamically computing getter methods must be done once and cached
        private static readonly Dictionary<Type, List<Func<object, IStateLoader>>> _loaderGetterCache = [];

        public void SubscribeToLoaders(ComponentBase component, Action stateChangedCallback)
        {
            Type type = component.GetType();

            if (!_loaderGetterCache.TryGetValue(type, out List<Func<object, IStateLoader>>? loaderGetters))
            {
                // Only public instance properties with a public getter qualify. GetGetMethod
                // returns null for a non-public getter, so those properties are dropped.
                loaderGetters = type.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                    .Where(o => o.PropertyType.IsAssignableTo(typeof(IStateLoader)))
                    .ToList()
                    .Select(o => o.GetGetMethod())
                    .Where(o => o != null)
                    .Select(getter =>
                            {
                                var param =
                                    System.Linq.Expressions.Expression.Parameter(typeof(object), "component");

                                // Builds component => (IStateLoader)((T)component).Getter() and
                                // compiles it, so later subscriptions call a delegate instead of
                                // invoking through reflection.
                                var expression =
                                    System.Linq.Expressions.Expression.Convert(
                                        System.Linq.Expressions.Expression.Call(
                                            System.Linq.Expressions.Expression.Convert(param, type), getter!),
                                        typeof(IStateLoader));

                                return System.Linq.Expressions.Expression
                                    .Lambda<Func<object, IStateLoader>>(expression, param).Compile();
                            })
                    .ToList();

                // An empty list is cached too, so a type with no loaders is scanned only once.
                _loaderGetterCache[type] = loaderGetters;
            }

            foreach (Func<object, IStateLoader> loaderGetter in loaderGetters)
            {
                _subs.Add(loaderGetter(component).Subscribe(stateChangedCallback));
            }
        }

        public void Dispose()
        {
            // Each subscription leaves the list before it is disposed, so the list ends empty and
            // a second Dispose does nothing.
            while (_subs.Count > 0)
            {
                IDisposable sub = _subs[0];
                _subs.Remove(sub);
                sub.Dispose();
            }
        }
    }
}

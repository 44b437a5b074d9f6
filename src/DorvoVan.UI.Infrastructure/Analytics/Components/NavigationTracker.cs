/*
 * Reports page views to analytics and adds Sentry navigation breadcrumbs: it subscribes to
 * location changes when initialized, reports the starting URL after the first render, and
 * unsubscribes on Dispose.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Sentry;

namespace DorvoVan.UI.Infrastructure.Analytics.Components;

public class NavigationTracker : ComponentBase, IDisposable
{
    [Inject] public IAnalytics Analytics { get; set; }

    [Inject] public NavigationManager NavigationManager { get; set; }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        NavigationManager.LocationChanged += OnPageChanged;
    }

    protected override void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);

        if (firstRender)
        {
            // Loading the initial URL raises no LocationChanged event, so that URL is reported
            // here once.
            OnPageChanged(NavigationManager.Uri);
        }
    }

    public void Dispose()
    {
        NavigationManager.LocationChanged -= OnPageChanged;
    }

    private void OnPageChanged(object sender, LocationChangedEventArgs args)
    {
        OnPageChanged(args.Location);
    }

    private void OnPageChanged(string page)
    {
        var eventUri = new Uri(page);

        // A location whose path equals the base path, such as the app root, is not sent as a page
        // view.
        if (eventUri.LocalPath != new Uri(NavigationManager.BaseUri).LocalPath)
        {
            Analytics.Page(eventUri.LocalPath);
        }

        SentrySdk.AddBreadcrumb(page, "location.change", "navigation");
    }
}

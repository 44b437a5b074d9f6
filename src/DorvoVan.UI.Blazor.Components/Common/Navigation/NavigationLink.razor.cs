using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace DorvoVan.UI.Blazor.Components.Common.Navigation;

/// <summary>
/// Anchor that adds the "active" class when the current location matches Url, following NavLink's
/// matching rules, and reports changes through OnActiveChanged.
/// </summary>
public class NavigationLink : Base.CLComponentBase, IDisposable
{
    [Inject]
    private NavigationManager NavigationManger { get; set; }

    [Parameter]
    public string Url { get; set; }

    [Parameter]
    public NavLinkMatch Match { get; set; }

    [Parameter]
    public EventCallback<bool> OnActiveChanged { get; set; }

    [Parameter]
    public RenderFragment ChildContent { get; set; }

    private bool _isActive;

    private string _class;

    private string _absoluteUrl;

    protected override void OnInitialized()
    {
        // Removed again in Dispose; without that the navigation manager would keep calling into a
        // disposed component.
        NavigationManger.LocationChanged += OnLocationChanged;
    }

    /// <summary>
    /// Reports the initial state once after the first render, because OnParametersSet only reports
    /// changes and the first match would otherwise go unreported.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        if (firstRender)
        {
            if (OnActiveChanged.HasDelegate)
            {
                OnActiveChanged.InvokeAsync(_isActive);
            }
        }
    }

    protected override void OnParametersSet()
    {
        // Url is resolved against the base URI so relative links compare against the absolute
        // current URI; a null Url never matches.
        _absoluteUrl = Url is not null ? NavigationManger.ToAbsoluteUri(Url).AbsoluteUri : null;

        var isActiveNow = ShouldMatch(NavigationManger.Uri);

        var hasActiveStateChanged = isActiveNow != _isActive;

        _isActive = ShouldMatch(NavigationManger.Uri);

        UpdateClass();

        if (hasActiveStateChanged)
        {
            StateHasChanged();

            if (OnActiveChanged.HasDelegate)
            {
                OnActiveChanged.InvokeAsync(_isActive);
            }
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "a");

        builder.AddAttribute(1, "href", Url);

        builder.AddAttribute(2, "class", _class);

        builder.AddContent(3, ChildContent);
        builder.CloseElement();
    }

    public void Dispose()
    {
        NavigationManger.LocationChanged -= OnLocationChanged;
    }

    /// <summary>
    /// Class may be null; the active case then gives " active", the inactive case an empty string.
    /// </summary>
    private void UpdateClass() => _class = _isActive
                                               ? Class + " active"
                                               : Class ?? "";

    /// <summary>
    /// Re-renders only when the active state actually changes, so unrelated navigations cost
    /// nothing.
    /// </summary>
    private void OnLocationChanged(object sender, LocationChangedEventArgs args)
    {
        var isActive = ShouldMatch(args.Location);
        if (isActive != _isActive)
        {
            _isActive = isActive;
            UpdateClass();
            StateHasChanged();

            if (OnActiveChanged.HasDelegate)
            {
                OnActiveChanged.InvokeAsync(_isActive);
            }
        }
    }

    private bool ShouldMatch(string currentUriAbsolute)
    {
        if (_absoluteUrl == null)
        {
            return false;
        }

        if (EqualsHrefExactlyOrIfTrailingSlashAdded(currentUriAbsolute))
        {
            return true;
        }

        if (Match == NavLinkMatch.Prefix
            && IsStrictlyPrefixWithSeparator(currentUriAbsolute, _absoluteUrl))
        {
            return true;
        }

        return false;
    }

    private bool EqualsHrefExactlyOrIfTrailingSlashAdded(string currentUriAbsolute)
    {
        if (string.Equals(currentUriAbsolute, _absoluteUrl, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        // Only a current URI exactly one character shorter can be the same path without its
        // trailing slash.
        if (currentUriAbsolute.Length == _absoluteUrl?.Length - 1)
        {
            // Special case: highlight links to http://host/path/ even if you're
            // at http://host/path (with no trailing slash)
            //
            // This is because the router accepts an absolute URI value of "same
            // as base URI but without trailing slash" as equivalent to "base URI",
            // which in turn is because it's common for servers to return the same page
            // for http://host/vdir as they do for host://host/vdir/ as it's no
            // good to display a blank page in that case.
            if (_absoluteUrl?[_absoluteUrl.Length - 1] == '/'
                && _absoluteUrl.StartsWith(currentUriAbsolute, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Value must be longer than prefix; an equal-length string is handled by the exact match
    /// instead.
    /// </summary>
    private static bool IsStrictlyPrefixWithSeparator(string value, string prefix)
    {
        var prefixLength = prefix.Length;
        if (value.Length > prefixLength)
        {
            return value.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
                   && (
                       // Only match when there's a separator character either at the end of the
                       // prefix or right after it.
                       // Example: "/abc" is treated as a prefix of "/abc/def" but not "/abcdef"
                       // Example: "/abc/" is treated as a prefix of "/abc/def" but not "/abcdef"
                       prefixLength == 0
                       || !char.IsLetterOrDigit(prefix[prefixLength - 1])
                       || !char.IsLetterOrDigit(value[prefixLength])
                   );
        }

        return false;
    }
}

// ReSharper disable once CheckNamespace

using DorvoVan.Common;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Models;

public record SettingsFilter
{
    public SettingsFilter()
    {
    }

    /// <summary>
    /// Stores the given lists themselves, not copies; the parameterless constructor leaves both
    /// null, and record equality compares the lists by reference.
    /// </summary>
    public SettingsFilter(List<SupportedPlatform> platformIds, List<Guid> platformAccountIds)
    {
        PlatformIds = platformIds;
        PlatformAccountIds = platformAccountIds;
    }

    public List<SupportedPlatform> PlatformIds { get; init; }
    public List<Guid> PlatformAccountIds { get; init; }
}

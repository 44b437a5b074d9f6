using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using SettingsFilter = DorvoVan.UI.State.Features.Individual.Settings.Core.Models.SettingsFilter;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Adapters;

public class SettingsFilterAdapter : IAdapter<SettingsFilter, API.Clients.TransactionsService.SettingsFilter>
{
    public SettingsFilter ToLocal(API.Clients.TransactionsService.SettingsFilter remote)
    {
        // A null platform list stays null rather than becoming empty, so "no filter" and "empty
        // filter" remain distinct.
        var platformIds = remote.PlatformIds == null
            ? null
            : CastEnumList<SupportedPlatform, DorvoVan.Common.SupportedPlatform>(remote.PlatformIds.ToList());

        // remove SupportedPlatform.Default
        platformIds?.Remove(DorvoVan.Common.SupportedPlatform.Default);

        // Return the mapped local object
        var settingsFilter = new SettingsFilter
        {
            PlatformIds = platformIds,
            PlatformAccountIds = remote.PlatformAccountIds?.ToList()
        };

        return settingsFilter;
    }

    public API.Clients.TransactionsService.SettingsFilter ToRemote(SettingsFilter local) =>
        new()
        {
            PlatformIds = local.PlatformIds == null
                ? null
                : CastEnumList<DorvoVan.Common.SupportedPlatform, SupportedPlatform>(local.PlatformIds),
            PlatformAccountIds = local.PlatformAccountIds
        };

    /// <summary>
    /// Maps by member name ignoring case, not numeric value, so the two enums may number members
    /// differently. Every name of a value is tried, as ToString may give an alias (HTX for
    /// Huobi_Global); a value none of whose names the target has throws ArgumentException and fails
    /// the whole conversion.
    /// </summary>
    private static List<TTargetEnum> CastEnumList<TSourceEnum, TTargetEnum>(List<TSourceEnum> sourceList)
        where TSourceEnum : Enum
        where TTargetEnum : Enum
    {
        var targetEnumItems = new List<TTargetEnum>();

        foreach (var sourceEnum in sourceList)
            if (Enum.GetNames(typeof(TSourceEnum)).Where(name => Enum.Parse(typeof(TSourceEnum), name).Equals(sourceEnum))
                    .Select(name => Enum.TryParse(typeof(TTargetEnum), name, true, out var item) ? item : null)
                    .FirstOrDefault(item => item != null) is { } enumItem)
                targetEnumItems.Add((TTargetEnum)enumItem);
            else
                throw new ArgumentException(
                    $"No matching enum value found in {typeof(TTargetEnum).Name} for {sourceEnum}.");

        return targetEnumItems;
    }
}

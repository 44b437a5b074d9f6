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
    /// Maps by member name, not numeric value, so the two enums may order members differently; any
    /// name missing from the target throws ArgumentException and fails the whole conversion.
    /// </summary>
    private static List<TTargetEnum> CastEnumList<TSourceEnum, TTargetEnum>(List<TSourceEnum> sourceList)
        where TSourceEnum : Enum
        where TTargetEnum : Enum
    {
        var targetEnumItems = new List<TTargetEnum>();

        foreach (var sourceEnum in sourceList.Select(sourceEnum => sourceEnum.ToString()))
            if (Enum.TryParse(typeof(TTargetEnum), sourceEnum, out var enumItem))
                targetEnumItems.Add((TTargetEnum)enumItem);
            else
                throw new ArgumentException(
                    $"No matching enum value found in {typeof(TTargetEnum).Name} for {sourceEnum}.");

        return targetEnumItems;
    }
}

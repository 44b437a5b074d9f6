/*
 * Builds local individual settings from the user service's individual record. The time zone id is
 * resolved through the system time zone list, and a lookup failure is logged and turned into empty
 * text. HomeCurrencyISO is used as a culture name, and the culture built from it is passed through
 * the culture info provider before being stored. The currency's text and integer value, the ids
 * and both names are copied over as they are.
 */
using System.Globalization;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Common.Services.CultureInfo;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Models;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using Microsoft.Extensions.Logging;
using FiatCurrency = DorvoVan.UI.State.Features.Individual.Settings.Core.Models.FiatCurrency;
using TimeZone = DorvoVan.UI.State.Features.Individual.Settings.Core.Models.TimeZone;

namespace DorvoVan.UI.State.Features.Individual.Core.Adapters;

using Individual = DorvoVan.UI.API.Clients.UserService.Individual;

public class IndividualSettingsAdapter : IAdapter<IndividualSettings, Individual>
{
    private readonly ILogger<IndividualSettingsAdapter> _logger;
    private readonly ICultureInfoProvider _cultureInfoProvider;

    public IndividualSettingsAdapter(
        ILogger<IndividualSettingsAdapter> logger,
        ICultureInfoProvider cultureInfoProvider)
    {
        _logger = logger;
        _cultureInfoProvider = cultureInfoProvider;
    }

    public IndividualSettings ToLocal(Individual remote)
    {
        // A null result here leaves both TimeZone fields as empty strings below.
        var timeZoneInfo = GetTimeZoneId(remote.TimeZoneId);
        // An empty or null code falls back to the invariant culture. A name the runtime does not
        // recognise makes the CultureInfo constructor throw, and that exception is not caught
        // here.
        var cultureInfo = string.IsNullOrEmpty(remote.HomeCurrencyISO)
            ? new CultureInfo(CultureInfo.InvariantCulture.LCID)
            : new CultureInfo(remote.HomeCurrencyISO);
        return new IndividualSettings
        {
            IndividualId = remote.Id,
            IndividualUserId = remote.IndividualUserId,
            FiatCurrency = new FiatCurrency
            {
                Name = remote.HomeCurrency.ToString(),
                Value = Convert.ToInt32(remote.HomeCurrency)
            },
            TimeZone = new TimeZone
            {
                Name = timeZoneInfo?.DisplayName ?? "",
                Value = timeZoneInfo?.Id ?? ""
            },
            CultureInfo = _cultureInfoProvider.AdjustDefaultValues(cultureInfo),
            FirstName = remote.FirstName,
            LastName = remote.LastName
        };
    }

    /// <summary>
    /// Returns null instead of throwing: a null, unknown or invalid id makes FindSystemTimeZoneById
    /// throw, and the catch below logs only the message as a warning.
    /// </summary>
    private TimeZoneInfo? GetTimeZoneId(string timeZoneId)
    {
        TimeZoneInfo? timeZone = null;
        
        try
        {
            timeZone = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
        }
        catch (Exception ex)
        {
            _logger.LogWarning("Error finding system time zone {Message}", ex.Message);
        }

        return timeZone;
    }
}

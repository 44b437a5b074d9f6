using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using DorvoVan.Common.Enums;
using DorvoVan.UI.API.Clients.ReportService;
using CommonCountry = DorvoVan.Common.Country;
using TimeZone = DorvoVan.UI.API.Clients.ReportService.TimeZone;

namespace DorvoVan.Stubs.Backend.Api.Reports;

/// <summary>One export the individual asked for, and the file once it is built.</summary>
public sealed class ExportFile
{
    public required Guid Id { get; init; }
    public required Guid ReportId { get; init; }
    public required ExportType Type { get; init; }
    public ExportTypeOption? Option { get; init; }
    public ExportStatus Status { get; set; } = ExportStatus.InProgress;
    public string? Csv { get; set; }

    public ExportStatusResult ToResult() => new() { ExportFileId = Id, ExportType = Type, Status = Status };
}

/// <summary>
/// What the report service keeps for one individual: report settings, per-year overrides, the
/// safe-harbor choice, the report id of each tax year and the exports. Lock <see cref="Lock"/>.
/// Starts with the service's defaults; every write is kept in memory.
/// </summary>
public sealed class IndividualReportSettings
{
    public object Lock { get; } = new();
    public int Country { get; set; } = (int)CommonCountry.USA;
    public int? FrozenReportYear { get; set; }

    /// <summary>The overrides of every year without its own (year null), and those of single years.</summary>
    public UserReportOverridesModel Default { get; set; } = ReportSettingsStore.DefaultOverrides();
    public Dictionary<int, UserReportOverridesModel> Years { get; } = [];
    public int? SafeHarborOption { get; set; }
    public Dictionary<int, Guid> ReportIds { get; } = [];
    public Dictionary<Guid, ExportFile> Exports { get; } = [];

    public Guid ReportId(int year) => ReportIds.TryGetValue(year, out var id) ? id : ReportIds[year] = Guid.NewGuid();

    public int? YearOf(Guid reportId) => ReportIds.Where(kv => kv.Value == reportId).Select(kv => (int?)kv.Key).FirstOrDefault();

    public YearRules RulesOf(int year)
    {
        var o = Years.GetValueOrDefault(year) ?? Default;
        var method = o.CalculationMethod?.Value is { } value && Enum.IsDefined(typeof(CalculationMethod), value)
            ? (CalculationMethod)value
            : ReportSettingsStore.DefaultMethod;
        return new YearRules(method, o.AreGiftsTaxable, o.AreAirdropsTaxable, o.AreForksTaxable, o.IsMiningIncomeTaxable, o.IsBridgeTaxable);
    }

    /// <summary>The currency of the settings' country, in which the report figures are given.</summary>
    public SupportedFiat HomeCurrency => ReportSettingsStore.CurrencyOf(Country);
}

/// <summary>
/// The report settings of every individual, and the choices the service offers, taken from the
/// client's own enums (countries, calculation methods, currencies) and the system's time zones.
/// </summary>
public sealed class ReportSettingsStore
{
    // Declared first: the lists below are built from it.
    private static readonly List<RegionInfo> Regions = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
        .Select(c => { try { return new RegionInfo(c.Name); } catch (ArgumentException) { return null; } })
        .OfType<RegionInfo>().DistinctBy(r => r.Name).ToList();

    /// <summary>The first lot order the client knows is the default one.</summary>
    public static readonly CalculationMethod DefaultMethod = Enum.GetValues<CalculationMethod>().Min();

    private readonly ConcurrentDictionary<Guid, IndividualReportSettings> _settings = new();

    public IndividualReportSettings Get(Guid individualId) => _settings.GetOrAdd(individualId, _ => new IndividualReportSettings());

    /// <summary>Income of every kind is taxable and a bridge is a move between one's own accounts, until the user says otherwise.</summary>
    public static UserReportOverridesModel DefaultOverrides() => new()
    {
        Year = null,
        CalculationMethod = MethodObject(DefaultMethod),
        AreGiftsTaxable = true,
        AreAirdropsTaxable = true,
        AreForksTaxable = true,
        IsMiningIncomeTaxable = true,
        IsBridgeTaxable = false,
    };

    /// <summary>Countries of the client's enums: the report countries and those with their own tax year.</summary>
    public static IReadOnlyList<CountryEnumObject> Countries { get; } =
        Enum.GetValues<CommonCountry>().Select(c => ((int)c, c.ToString()))
            .Concat(Enum.GetValues<CCountry>().Select(c => ((int)c, c.ToString())))
            .DistinctBy(c => c.Item1)
            .Select(c => new CountryEnumObject
            {
                Value = c.Item1,
                DisplayName = RegionOf(c.Item2)?.EnglishName ?? c.Item2.Replace('_', ' '),
                Description = RegionOf(c.Item2)?.EnglishName ?? c.Item2.Replace('_', ' '),
            })
            .ToList();

    public static CountryEnumObject CountryObject(int value) =>
        Countries.FirstOrDefault(c => c.Value == value) ?? new CountryEnumObject { Value = value };

    public static CalculationMethodEnumObject MethodObject(CalculationMethod method) => new()
    {
        Value = (int)method,
        DisplayName = EnumMemberValue(method),
        Description = EnumMemberValue(method),
    };

    /// <summary>The currency of a country (from the system's region data), else the client's first currency.</summary>
    public static SupportedFiat CurrencyOf(int country)
    {
        var name = Enum.IsDefined(typeof(CommonCountry), country) ? ((CommonCountry)country).ToString()
            : Enum.IsDefined(typeof(CCountry), country) ? ((CCountry)country).ToString() : null;
        return name != null && RegionOf(name) is { } region && Enum.TryParse<SupportedFiat>(region.ISOCurrencySymbol, out var fiat)
            ? fiat
            : Enum.GetValues<SupportedFiat>().Min();
    }

    public static SettingsOptions Options()
    {
        var methods = Enum.GetValues<CalculationMethod>().Select(MethodObject).ToList();
        return new SettingsOptions
        {
            Countries = Countries.ToList(),
            DefaultCountrySettings = Countries.Select(c => new DefaultCountrySettings
            {
                Country = c,
                FiatCurrency = FiatObject(CurrencyOf(c.Value!.Value)),
                CalculationMethod = MethodObject(DefaultMethod),
                AllowedCalculationMethods = methods,
            }).ToList(),
            CalculationMethods = methods,
            FiatCurrencies = Enum.GetValues<SupportedFiat>().Select(FiatObject).ToList(),
            TimeZones = TimeZoneInfo.GetSystemTimeZones().Select(z => new TimeZone { Id = z.Id, DisplayName = z.DisplayName }).ToList(),
            // Reallocating the pool across wallets follows one of the lot orders; the client drops
            // values of zero and below, so each is offered at its number plus one.
            SafeHarborGlobalAllocationOptions = Enum.GetValues<CalculationMethod>()
                .Select(m => new SafeHarborGlobalAllocationOptionEnumObject
                {
                    Value = (int)m + 1,
                    DisplayName = EnumMemberValue(m),
                    Description = EnumMemberValue(m),
                }).ToList(),
        };
    }

    private static SupportedFiatEnumObject FiatObject(SupportedFiat fiat)
    {
        var code = EnumMemberValue(fiat);
        return new SupportedFiatEnumObject
        {
            Value = (int)fiat,
            DisplayName = code,
            Description = Regions.FirstOrDefault(r => r.ISOCurrencySymbol == code)?.CurrencyEnglishName ?? code,
        };
    }

    private static RegionInfo? RegionOf(string enumName) =>
        Regions.FirstOrDefault(r => r.ThreeLetterISORegionName == enumName
                                    || string.Equals(r.EnglishName, enumName.Replace('_', ' '), StringComparison.OrdinalIgnoreCase));

    public static string EnumMemberValue<TEnum>(TEnum value) where TEnum : struct, Enum =>
        typeof(TEnum).GetField(value.ToString())?.GetCustomAttribute<EnumMemberAttribute>()?.Value ?? value.ToString();
}

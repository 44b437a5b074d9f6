/*
 * Translates report-service country entries into the local Country model, attaching a flag icon
 * address picked from a fixed table keyed by the numeric value, and translates them back without
 * the icon. The two directions are not symmetric: ToLocal adds IconUrl and ToRemote drops it, so a
 * round trip keeps only description, name and value, and the icon is rebuilt on the next ToLocal.
 * The adapter holds no state and takes no dependencies, so one instance can serve every
 * conversion.
 */
using DorvoVan.UI.State.Abstractions;
using Country = DorvoVan.UI.State.Features.Individual.Settings.Core.Models.Country;
using CountryEnumObject = DorvoVan.UI.API.Clients.ReportService.CountryEnumObject;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Adapters;

/// <summary>
/// Implements the shared IAdapter contract for this pair of types, so code that asks for a country
/// converter through the interface gets these two conversions.
/// </summary>
public class CountryAdapter : IAdapter<Country, CountryEnumObject>
{
    /// <summary>
    /// ToLocal copies description, display name and value, then derives IconUrl from the value
    /// alone; labels play no part in picking the icon, so two entries with the same value always
    /// get the same icon even if their names differ.
    /// </summary>
    public Country ToLocal(CountryEnumObject remote)
    {
        // A missing value yields an empty Country rather than a partly filled one: the description
        // and display name are discarded with it, and no icon is set, so IconUrl keeps whatever
        // the model's own default is instead of the fallback icon.
        if (!remote.Value.HasValue) return new();

        // The switch covers values 1 through 51, each with its own icon; any other value, such as
        // 0, a negative number or 52 and above, takes the last arm and gets the generic fallback
        // icon, so a new remote value still converts but needs its own arm here to get a specific
        // icon.
        return new()
               {
                       Description = remote.Description,
                       Name = remote.DisplayName,
                       Value = remote.Value.Value,
                       IconUrl = remote.Value.Value switch
                                 {
                                         1 => "https://hatscripts.github.io/circle-flags/flags/us.svg",
                                         2 => "https://hatscripts.github.io/circle-flags/flags/au.svg",
                                         3 => "https://hatscripts.github.io/circle-flags/flags/ca.svg",
                                         4 => "https://hatscripts.github.io/circle-flags/flags/nz.svg",
                                         5 => "https://hatscripts.github.io/circle-flags/flags/in.svg",
                                         6 => "https://hatscripts.github.io/circle-flags/flags/br.svg",
                                         7 => "https://hatscripts.github.io/circle-flags/flags/ng.svg",
                                         8 => "https://hatscripts.github.io/circle-flags/flags/mx.svg",
                                         9 => "https://hatscripts.github.io/circle-flags/flags/jp.svg",
                                         10 => "https://hatscripts.github.io/circle-flags/flags/de.svg",
                                         11 => "https://hatscripts.github.io/circle-flags/flags/th.svg",
                                         12 => "https://hatscripts.github.io/circle-flags/flags/gb.svg",
                                         13 => "https://hatscripts.github.io/circle-flags/flags/fr.svg",
                                         14 => "https://hatscripts.github.io/circle-flags/flags/za.svg",
                                         15 => "https://hatscripts.github.io/circle-flags/flags/kr.svg",
                                         16 => "https://hatscripts.github.io/circle-flags/flags/co.svg",
                                         17 => "https://hatscripts.github.io/circle-flags/flags/es.svg",
                                         18 => "https://hatscripts.github.io/circle-flags/flags/ar.svg",
                                         19 => "https://hatscripts.github.io/circle-flags/flags/ua.svg",
                                         20 => "https://hatscripts.github.io/circle-flags/flags/pl.svg",
                                         21 => "https://hatscripts.github.io/circle-flags/flags/pe.svg",
                                         22 => "https://hatscripts.github.io/circle-flags/flags/my.svg",
                                         23 => "https://hatscripts.github.io/circle-flags/flags/cl.svg",
                                         24 => "https://hatscripts.github.io/circle-flags/flags/nl.svg",
                                         25 => "https://hatscripts.github.io/circle-flags/flags/be.svg",
                                         26 => "https://hatscripts.github.io/circle-flags/flags/cz.svg",
                                         27 => "https://hatscripts.github.io/circle-flags/flags/se.svg",
                                         28 => "https://hatscripts.github.io/circle-flags/flags/pt.svg",
                                         29 => "https://hatscripts.github.io/circle-flags/flags/hu.svg",
                                         30 => "https://hatscripts.github.io/circle-flags/flags/ch.svg",
                                         31 => "https://hatscripts.github.io/circle-flags/flags/bg.svg",
                                         32 => "https://hatscripts.github.io/circle-flags/flags/dk.svg",
                                         33 => "https://hatscripts.github.io/circle-flags/flags/sg.svg",
                                         34 => "https://hatscripts.github.io/circle-flags/flags/fi.svg",
                                         35 => "https://hatscripts.github.io/circle-flags/flags/no.svg",
                                         36 => "https://hatscripts.github.io/circle-flags/flags/ie.svg",
                                         37 => "https://hatscripts.github.io/circle-flags/flags/hr.svg",
                                         38 => "https://hatscripts.github.io/circle-flags/flags/ee.svg",
                                         39 => "https://hatscripts.github.io/circle-flags/flags/mt.svg",
                                         40 => "https://hatscripts.github.io/circle-flags/flags/is.svg",
                                         41 => "https://hatscripts.github.io/circle-flags/flags/id.svg",
                                         42 => "https://hatscripts.github.io/circle-flags/flags/it.svg",
                                         43 => "https://hatscripts.github.io/circle-flags/flags/hk.svg",
                                         44 => "https://hatscripts.github.io/circle-flags/flags/at.svg",
                                         45 => "https://hatscripts.github.io/circle-flags/flags/cy.svg",
                                         46 => "https://hatscripts.github.io/circle-flags/flags/gr.svg",
                                         47 => "https://hatscripts.github.io/circle-flags/flags/lv.svg",
                                         48 => "https://hatscripts.github.io/circle-flags/flags/li.svg",
                                         49 => "https://hatscripts.github.io/circle-flags/flags/lt.svg",
                                         50 => "https://hatscripts.github.io/circle-flags/flags/lu.svg",
                                         51 => "https://hatscripts.github.io/circle-flags/flags/si.svg",
                                         _ => "https://hatscripts.github.io/circle-flags/flags/xx.svg"
                                 }
               };
    }

    /// <summary>
    /// ToRemote does not check the value or look at IconUrl, so a local Country built from a
    /// missing remote value is sent back with whatever Value the empty model holds.
    /// </summary>
    public CountryEnumObject ToRemote(Country local)
    {
        // IconUrl has no remote counterpart and is left behind here.
        return new()
               {
                       Description = local.Description, DisplayName = local.Name, Value = local.Value
               };
    }
}

/*
 * Defines a settings layout that sits inside the individual layout and holds a fixed list of
 * side-menu entries for the settings pages. Each entry pairs a route, an icon and a label.
 */
using System.Collections.Generic;
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual;
using DorvoVan.UI.Blazor.Client.Web.Common.NavMenu;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Layouts;

[Layout(typeof(IndividualLayout))]
public partial class SettingsLayout : IndividualLayout
{
    /// <summary>
    /// Entries keep this order, and the first one points at the settings root route, which is the
    /// account page.
    /// </summary>
    private readonly List<NavMenuItemModel> _menuItems =
    [
        new NavMenuItemModel("/individual/settings", IconType.User, "My Account"),
        new NavMenuItemModel("/individual/settings/referral", IconType.ReferralProgram, "Referral Program"),
        new NavMenuItemModel("/individual/settings/tax", IconType.Tax, "Tax Settings"),
        new NavMenuItemModel("/individual/settings/data", IconType.DataImportExport, "Data Tools"),
        new NavMenuItemModel("/individual/settings/advanced", IconType.Advanced, "Advanced Settings")
    ];
}

/*
 * Maps app routes to browser page titles built from the configured AppDisplayName.
 * SegmentIntegration uses TitleForRoute for page calls, and any route missing from the table falls
 * back to the bare display name.
 */
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;

namespace DorvoVan.UI.Infrastructure.Configuration;

public class Routing(IAppConfig appConfig) : IRouting
{
  private readonly IAppConfig _appConfig = appConfig;

  /// <summary>
  /// An expression-bodied property, so the dictionary is rebuilt on every read and titles follow
  /// the current AppDisplayName. A route found in the table causes two reads.
  /// </summary>
  private Dictionary<string, string> PageTitles => new()
  {
    { "/individual/import", _appConfig.AppDisplayName + " | Import" },
    { "/individual/classify", _appConfig.AppDisplayName + " | Classify" },
    { "/individual/transactions", _appConfig.AppDisplayName + " | Transactions" },
    { "/individual/reports", _appConfig.AppDisplayName + " | Reports" },
    { "/individual/invitations", _appConfig.AppDisplayName + " | Invitations" },
    { "/individual/onboarding", _appConfig.AppDisplayName + " | Onboarding" },
    { "/individual/settings", _appConfig.AppDisplayName + " | Settings | Account" },
    { "/individual/settings/data", _appConfig.AppDisplayName + " | Settings | Data" },
    { "/individual/settings/tax", _appConfig.AppDisplayName + " | Settings | Tax" },
    { "/individual/settings/advanced", _appConfig.AppDisplayName + " | Settings | Advanced" },
    { "/individual/settings/referral", _appConfig.AppDisplayName + " | Settings | Referral" },
    { "/authorize/individual/account", _appConfig.AppDisplayName + " | Authorize" },
    { "/individual/billing", _appConfig.AppDisplayName + " | Billing" },
    { "/invitations/accept", _appConfig.AppDisplayName + " | New Invitation" },
    { "/individual/import/voyager", _appConfig.AppDisplayName + " | Import | Voyager" },
    { "/individual/missing-basis-troubleshooting", _appConfig.AppDisplayName + " | Review | Troubleshooting" },
    { "/individual/expert-review", _appConfig.AppDisplayName + " | Expert Review" },
    { "/individual/asset-balance-report", _appConfig.AppDisplayName + " | Review | Asset Balances" },
    { "/agent/dashboard", _appConfig.AppDisplayName + " | Agent" },
    { "/agent/settings", _appConfig.AppDisplayName + " | Agent | Settings" },
    { "/support/dashboard", _appConfig.AppDisplayName + " | Support" },
    { "/support/dashboard/global", _appConfig.AppDisplayName + " | Support | Global" },
    { "/admin/dashboard", _appConfig.AppDisplayName + " | Admin" },
    { "/unauthorized", _appConfig.AppDisplayName + " | Unauthorized" },
  };

  public string TitleForRoute(string route)
  {
    // Matching is exact and case-sensitive on the full path. "/individual/settings/tax" gives
    // "<AppDisplayName> | Settings | Tax", while "/individual/settings/tax/" or a path with a
    // query string falls back to the display name alone. A null route makes ContainsKey throw
    // ArgumentNullException.
    if (!PageTitles.ContainsKey(route))
    {
      return _appConfig.AppDisplayName;
    }

    return PageTitles[route];
  }
}

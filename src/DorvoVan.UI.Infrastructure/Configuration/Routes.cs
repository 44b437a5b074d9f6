/*
 * Relative URL paths of app pages, grouped by role: individual, agent, support and admin, plus an
 * unauthorized page. Most individual routes start with Paths.Individual, and agent routes start
 * with Paths.Agent.
 */
namespace DorvoVan.UI.Infrastructure.Configuration;

public static class Routes
{
    public const string IndividualImport = "/individual/import";

    public const string IndividualClassify = "/individual/classify";

    public const string IndividualReview = "/individual/review";

    public const string IndividualTransactions = "/individual/transactions";

    public const string IndividualReports = "/individual/reports";

    public const string IndividualInvitations = "/individual/invitations";

    public const string IndividualOnboarding = "/individual/onboarding";

    public const string IndividualSettings = "/individual/settings";

    /// <summary>
    /// These four settings pages are subpaths of IndividualSettings.
    /// </summary>
    public const string IndividualSettingsData = "/individual/settings/data";

    public const string IndividualSettingsTax = "/individual/settings/tax";

    public const string IndividualSettingsAdvanced = "/individual/settings/advanced";

    public const string IndividualSettingsReferral = "/individual/settings/referral";

    /// <summary>
    /// This route and IndividualNewInvitation lack the /individual prefix despite their names.
    /// </summary>
    public const string IndividualOAuthAuthorization = "/authorize/individual/account";

    public const string IndividualBilling = "/individual/billing";

    public const string IndividualNewInvitation = "/invitations/accept";

    /// <summary>
    /// Nested under IndividualImport.
    /// </summary>
    public const string IndividualImportVoyager = "/individual/import/voyager";

    public const string IndividualCostBasisTroubleshooting = "/individual/missing-basis-troubleshooting";

    public const string IndividualExpertReview = "/individual/expert-review";

    public const string IndividualPortfolio = "/individual/portfolio";

    public const string IndividualAssetBalanceReport = "/individual/asset-balance-report";

    public const string AgentDashboard = "/agent/dashboard";

    public const string AgentSettings = "/agent/settings";

    public const string SupportDashboard = "/support/dashboard";

    /// <summary>
    /// Nested under SupportDashboard.
    /// </summary>
    public const string SupportDashboardGlobal = "/support/dashboard/global";

    public const string AdminDashboard = "/admin/dashboard";

    /// <summary>
    /// Carries no role prefix.
    /// </summary>
    public const string Unauthorized = "/unauthorized";
}

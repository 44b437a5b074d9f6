namespace DorvoVan.UI.Common.Enums;

/// <summary>
/// Area of the individual's app to open, for example after impersonation; the other names are
/// spellings of the same areas.
/// </summary>
public enum Feature
{
    ClosingPosition,
    ImportFiles,
    Transactions,
    Onboarding,
    Portfolio,

    Report = ClosingPosition,
    Reports = ClosingPosition,
    TaxReport = ClosingPosition,
    Import = ImportFiles,
    ReviewData = Transactions,
    UserManagement = Onboarding
}

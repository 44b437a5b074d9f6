/*
 * Warning severities from Low to High, so comparing their values orders them by severity.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Enums;

public enum WarningSeverity
{
    Low,
    Medium,
    High
}

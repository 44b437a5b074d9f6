/*
 * Lists ten transaction actions, among them reclassifying, editing, splitting, deleting and
 * jumping to the next warning.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Enums;

public enum TransactionAction
{
    ChangeClassification,
    Edit,
    AddNote,
    Split,
    Ignore,
    Include,
    Delete,
    CopyLink,
    ChangeTaxability,
    JumpToNextWarning,
}

/*
 * Names the three account breakdown columns: account, allocation, calculated balance.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AccountBreakdownTable;

public enum AccountBreakdownColumnType
{
    Account,
    Allocation,
    CalculatedBalance
}

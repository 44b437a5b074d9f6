/*
 * Names nine asset breakdown table columns, among them price, cost basis, market value and
 * unrealized return.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdownTable;

public enum AssetBreakdownColumnType
{
    Asset,
    Allocation,
    Price,
    TwentyFourHourChange,
    CostBasis,
    MarketValue,
    UnrealizedReturn,
    Last7,
    TradingView
}

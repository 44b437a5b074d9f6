/*
 * Supplies the display values for one asset holdings row. The row's amount, allocation, cost basis
 * and percent changes are formatted with the culture taken from the loaded IndividualState. Flags
 * for a negative ending balance or an unknown price are combined into a greyed-out text class. It
 * also builds the link to that asset's balance report. Every member reads the AssetHoldingsEntry
 * parameter, so that parameter must be set before rendering.
 */
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;
using AssetHoldingsEntry = DorvoVan.UI.State.Features.Individual.Portfolio.Models.AssetHoldingsEntry;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdown;

public class AssetBreakdownBase : StatefulComponent
{
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
    [Parameter] public required AssetHoldingsEntry AssetHoldingsEntry { get; set; }

    protected bool NegativeEndingBalance => AssetHoldingsEntry.Amount < 0;
    protected bool UnknownPrice => AssetHoldingsEntry.Warnings.Contains(AssetHoldingsWarning.UnknownPrice);

    /// <summary>
    /// The amount goes through RoundValue with 8 and banker's rounding. The format then adds group
    /// separators and shows at least two and up to eight decimals, so 1234.5 becomes "1,234.50"
    /// plus the ticker under an en-US style culture. A null asset leaves a trailing space.
    /// </summary>
    protected string AmountString(Asset asset) =>
        AssetHoldingsEntry.Amount
            .RoundValue(8, MidpointRounding.ToEven)
            .ToString("#,0.00######", IndividualState.Value.CultureInfo)
        + $" {asset?.TickerSymbol}";

    protected string AllocationPercentString
    {
        get
        {
            // Allocation is held as a fraction, so 0.257 becomes 25.7 here.
            double percent = AssetHoldingsEntry.Allocation * 100;

            // A tiny but nonzero share, such as 0.004 (0.4 percent), shows as "< 1%" rather than
            // "0%". An exact zero skips this branch.
            if (percent is < 1 and > 0)
            {
                return "< 1%";
            }

            // ToZero truncates, so 25.7 gives "25%" and -3.7 gives "-3%".
            return $"{Math.Round(percent, MidpointRounding.ToZero):0}%";
        }
    }

    protected string BalanceReportUrl =>
        $"/individual/asset-balance-report?InitialAssetId={AssetHoldingsEntry.AssetId}";

    /// <summary>
    /// This is false for a null entry, a null or non-positive cost basis, or when a single account
    /// is selected.
    /// </summary>
    protected bool ShowCostBasisPerCoin(bool allAccountsSelected) =>
        AssetHoldingsEntry?.CostBasisPerCoin is > 0 && allAccountsSelected;

    protected string CostBasisFormatted =>
        AssetHoldingsEntry.CostBasis?.ToLocalCurrency(IndividualState.Value.CultureInfo, 2) ?? "-";

    /// <summary>
    /// Only zero goes through the culture formatter. A negative value already carries its minus
    /// sign, and a positive one gets an explicit plus, so 5.2 gives "+5.2%". NaN matches no
    /// comparison and yields an empty string.
    /// </summary>
    protected string PercentText(double value) =>
        value switch
        {
            0 => value.ToLocalPercentage(IndividualState.Value.CultureInfo, 2),
            < 0 => $"{value}%",
            > 0 => $"+{value}%",
            _ => string.Empty
        };

    /// <summary>
    /// NaN also falls through here, so no colour class is added.
    /// </summary>
    protected static string PercentTextColor(double value) =>
        value switch
        {
            0 => "text-gray-950",
            < 0 => "text-danger-300",
            > 0 => "text-success-300",
            _ => string.Empty
        };

    /// <summary>
    /// A null result adds no class, so normal rows keep their default colour.
    /// </summary>
    protected string GrayedOutTextClass =>
        NegativeEndingBalance || UnknownPrice ? "!text-gray-700" : null;
}

/*
 * Computes the incoming amount shown in the missing-cost-basis form for one asset of a
 * transaction. It sums the transaction's credits in AssetId, subtracts that asset's summed pool
 * ending balances, then rounds and formats the result with the individual's culture. Every member
 * is a computed property, so each read recalculates from the current parameters and state.
 */
using DorvoVan.Numerics;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components.MissingCostBasis;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Modals.DepositMissingCostBasis;

public partial class DepositMissingCostBasisForm : StatefulComponent
{
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
    [Inject] public required IState<AssetsState> AssetsState { get; set; }
    [Parameter] public required Transaction Transaction { get; set; }
    [Parameter] public string? AssetId { get; set; }

    private IEnumerable<TransactionRecord> Credits =>
        Transaction.Credits
            .Where(o => o.Asset == AssetId);

    /// <summary>
    /// The ContainsKey check means a null or unknown AssetId yields null instead of a lookup.
    /// </summary>
    private Asset? Asset =>
        AssetId != null && AssetsState.Value.Assets.ContainsKey(AssetId)
            ? AssetsState.Value.Assets.GetValueOrDefault(AssetId)
            : null;

    /// <summary>
    /// A null AssetPoolBalances collection counts as a zero balance.
    /// </summary>
    private BigDecimal PoolBalanceForSelectedAsset => Transaction.AssetPoolBalances?.Where(b => b.AssetId == AssetId)
        .Sum(o => o.EndingBalance) ?? new BigDecimal(0);

    /// <summary>
    /// Example: credits of 1.5 and 0.5 with a pool ending balance of 0.25 give 1.75.
    /// </summary>
    private BigDecimal IncomingAmount =>
        Credits.Sum(o => o.Amount) - PoolBalanceForSelectedAsset;

    /// <summary>
    /// Rounds toward zero at eight decimal places, so 1.123456789 becomes 1.12345678 before being
    /// formatted for the user's culture.
    /// </summary>
    private string IncomingAmountFormatted =>
        IncomingAmount.Round(8, MidpointRounding.ToZero).ToStringCustom("N2######", IndividualState.Value.CultureInfo);

    private EditContext EditContext => new (Form);
    /// <summary>
    /// Each read builds a new model seeded with the freshly formatted balance.
    /// </summary>
    private MissingCostBasisFormModel Form => new() { Balance = IncomingAmountFormatted };
}

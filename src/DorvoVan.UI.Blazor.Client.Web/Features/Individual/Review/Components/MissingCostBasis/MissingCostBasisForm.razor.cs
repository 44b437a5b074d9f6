/*
 * Shows an asset's balance at one transaction in a form whose values are all derived from store
 * state each time they are read, so nothing is cached between renders. Balance finds the
 * transaction's details and the asset, then takes the balance's absolute value, falling back to 0
 * when either is missing. BalanceFormatted formats that balance with the individual culture.
 * PotentialReportImpact and TotalAmountMissing read the details and warnings stores and fall back
 * to null and "0". Form and EditContext are rebuilt on every access from the current formatted
 * balance.
 */
using DorvoVan.Numerics;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components.MissingCostBasis;

public partial class MissingCostBasisForm : StatefulComponent
{
	[Inject]
	public required IStateLoader<IndividualState> IndividualState { get; set; }
	
	[Inject]
	public required IState<TransactionDetailsState> TransactionDetailsState { get; set; }

	[Inject]
	public required IState<TransactionWarningsState> TransactionWarningsState { get; set; }

	[Inject]
	public required IState<AssetsState> AssetsState { get; set; }

	[Parameter]
	public long TransactionId { get; set; }

	[Parameter]
	public required string AssetId { get; set; }

	private TransactionDetails TransactionDetails =>
		TransactionDetailsState.Value.TransactionDetails.ContainsKey(TransactionId)
			? TransactionDetailsState.Value.TransactionDetails[TransactionId]
			: null;

	/// <summary>
	/// Each lookup is guarded, so a missing asset, missing details or missing balance entry gives 0
	/// instead of a null reference or a missing-key error; a balance of -1.5 shows as 1.5.
	/// </summary>
	private BigDecimal Balance =>
		Asset != null &&
		TransactionDetails?.WalletBalanceDetails != null &&
		TransactionDetails.WalletBalanceDetails.Balances.ContainsKey(Asset.Id)
			? TransactionDetails.WalletBalanceDetails.Balances[Asset.Id].Absolute()
			: new BigDecimal(0);
	
	/// <summary>
	/// The value is cut toward zero at eight decimals before formatting, so 0.123456789 becomes
	/// 0.12345678 and is never rounded up.
	/// </summary>
	private string BalanceFormatted => 
		Balance.Round(8, MidpointRounding.ToZero).ToStringCustom("N2######", IndividualState.Value.CultureInfo);

	private Asset Asset =>
		AssetsState.Value.Assets.ContainsKey(AssetId)
			? AssetsState.Value.Assets[AssetId]
			: null;

	private BigDecimal? PotentialReportImpact =>
		TransactionDetailsState.Value.TransactionDetails.ContainsKey(TransactionId)
			? TransactionDetailsState.Value.TransactionDetails[TransactionId].CapitalGainsModel?.PotentialReportImpact
			: null;

	private string PotentialReportImpactFormatted =>
		PotentialReportImpact?.ToLocalCurrency(IndividualState.Value.CultureInfo, 2);

	/// <summary>
	/// An asset with no entry in the warnings store shows "0" rather than throwing.
	/// </summary>
	private string TotalAmountMissing =>
		TransactionWarningsState.Value.AmountMissingByAssetId.TryGetValue(AssetId, out var amountMissing)
			? amountMissing.Amount.ToString("0.######", IndividualState.Value.CultureInfo)
			: "0";
	
	private EditContext EditContext => new EditContext(Form);
	
	private MissingCostBasisFormModel Form => new MissingCostBasisFormModel
	{
		Balance = BalanceFormatted
	};
}

/*
 * Shows an inflow-missing-basis warning and lets the user scroll to the transaction behind it.
 * Asset details come from the asset selected in the transaction-warnings state, looked up in the
 * global assets state. The view button passes the warning's transaction id up to an ancestor
 * through a named cascading callback. The component does not scroll anything itself.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.WarningsCardContents;

public partial class InflowMissingBasisContent: WarningCardContentBase
{
	[Inject] public IStateLoader<IndividualState> IndividualState { get; set; }
	[Inject] public IState<AssetsState> AssetsState { get; set; }
	[Inject] public IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; }
	/// <summary>
	/// Matched by name, so it is only set when an ancestor cascades a value named
	/// HandleScrollToTransaction.
	/// </summary>
	[CascadingParameter(Name = "HandleScrollToTransaction")]
	public EventCallback<long> HandleScrollToTransaction { get; set; }

	private InflowMissingBasisWarning? InflowMissingBasisWarning => 
		Warning as InflowMissingBasisWarning;

	private string? SelectedAssetId => TransactionWarningsState.Value.SelectedAssetId;
	/// <summary>
	/// Looks up whatever asset id the warnings state currently holds, not one taken from this
	/// warning.
	/// </summary>
	private Asset? SelectedAsset => AssetsState.Value.GetAsset(SelectedAssetId!);

	/// <summary>
	/// Does nothing unless Warning is an InflowMissingBasisWarning, so no transaction id is sent
	/// for other warning types.
	/// </summary>
	private async Task HandleViewTransactionClick()
	{
		if (InflowMissingBasisWarning != null)
		{
			await HandleScrollToTransaction.InvokeAsync(InflowMissingBasisWarning.TransactionId);
		}
	}
}

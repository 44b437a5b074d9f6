/*
 * Holds the parameters for showing one amount next to an asset, together with its ticker and, for
 * NFTs, its token id.
 */
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary.Details;

public partial class ReportSummaryDetailsAmount {
	private const string AmountFormat = "F8";
	private const string AssetIconClass = "mr-2.5 h-4 w-4 rounded-full object-contain";

	[Parameter]
	public string? Class { get; set; }

	[Parameter]
	public Asset? Asset { get; set; }

	[Parameter]
	public double? Amount { get; set; }

	/// <summary>
	/// A null or non-NFT asset gives "amount ticker", while an NFT adds "#tokenId". For example,
	/// Amount 1.5 with ticker X and token 7 gives "1.5 X #7".
	/// </summary>
	private string AmountString => this.Asset is not { IsNft: true } ? $"{this.Amount} {this.Asset?.TickerSymbol}" : $"{this.Amount} {this.Asset.TickerSymbol} #{this.Asset.TokenId}";
}

/*
 * Supplies pages of outgoing report entries to a virtualized list. Each request fetches one window
 * of entries for the current individual and selected report, filtered by the summary's
 * classifications. It passes the distinct asset ids of that window to LoadAssets and maps each
 * entry to the local model. API errors go to the error handler, and other exceptions are logged;
 * both return the empty result.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.Blazor.Components.Common.Table;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary.Details;

public partial class OutgoingEntryDetails : ReportSummaryDetailsBase<ReportEntryValues> {
	[Inject]
	public required IAdapter<ReportEntryValues, OutgoingEntry> Adapter { get; set; }

	[Inject]
	public required IApiRequestErrorHandler ApiRequestErrorHandler { get; set; }

	private async Task<ItemsProviderResult<ReportEntryValues>> LoadOutgoingEntries(ItemsProviderRequest request) {
		try {
			// A report must be selected. A null SelectedReportId throws on .Value, and the general
			// catch turns that into an empty page.
			var result = await this.Client.GetOutgoingEntriesAsync(individualId: this.IndividualState.Value.IndividualId,
				reportId: this.ReportState.Value.SelectedReportId!.Value,
				classifications: this.ReportSummaryDetails?.Classifications?.Select(c => c.Value),
				subClass: null,
				startIndex: request.StartIndex,
				count: request.Count);
			// Distinct passes each asset id once, even when several entries share an asset.
			var assetIds = result.Items.Select(x => x.Asset).Distinct();
			this.LoadAssets(assetIds);

			// The server's total count, not this page's size, sets the list's full scroll length.
			return new ItemsProviderResult<ReportEntryValues>(
				items: result.Items.Select(x => this.Adapter.ToLocal(x)),
				totalItemCount: result.TotalItemCount);
		}
		catch (ApiException ex) {
			await this.ApiRequestErrorHandler.TryHandleError(ex);
			return this.EmptyItemsProviderResult;
		}
		catch (Exception exc) {
			this.Logger.LogError(exc, message: "Exception");
			return this.EmptyItemsProviderResult;
		}
	}
}

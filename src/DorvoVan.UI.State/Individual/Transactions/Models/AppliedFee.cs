/*
 * An amount of one asset applied as a fee, with its destination.
 */
using DorvoVan.UI.API.Clients.ReportService;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record AppliedFee(string AssetId, double Value, AppliedFeeDestination Destination);

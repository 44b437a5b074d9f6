/*
 * Holds a warning's loading status and the transaction id it refers to, if any.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Models;

public record AssetBalanceWarning
{
    public LoadingValue LoadingValue { get; init; }
    public long?        TransactionId   { get; init; }
}

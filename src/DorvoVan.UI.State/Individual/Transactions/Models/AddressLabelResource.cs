/*
 * Pairs an address label, which may be null, with its loading status.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record AddressLabelResource
{
    public AddressLabel? AddressLabel { get; init; }
    public LoadingValue LoadingValue { get; init; }
}

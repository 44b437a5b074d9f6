/*
 * Maps a billing-service balance into the UI state's Balance model, one field to one field, with
 * no conversion.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.User.Promoter.Models;

namespace DorvoVan.UI.State.Features.User.Promoter.Adapters;

public class BalanceAdapter : IAdapter<Balance, API.Clients.BillingService.Balance> {
    /// <summary>
    /// Expects a non-null remote; the promoter adapter checks each balance for null before calling
    /// this.
    /// </summary>
    public Balance ToLocal(API.Clients.BillingService.Balance remote) {
        return new Balance {
            Cash = remote.Cash,
            Points = remote.Points,
            Credits = remote.Credits,
            DiscountMon = remote.DiscountMon,
            DiscountPer = remote.DiscountPer,
            FreeMonths = remote.FreeMonths
        };
    }
}

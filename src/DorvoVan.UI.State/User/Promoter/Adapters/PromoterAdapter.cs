/*
 * Converts a billing-service promoter into the local Promoter model. Plain fields are assigned
 * directly; the three balances share one balance adapter, the profile goes to a profile adapter,
 * and each promotion goes through a promotion adapter into an immutable list. PayoutAdapter
 * reaches this class through its injected promoter adapter.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.State.Abstractions;
using Balance = DorvoVan.UI.State.Features.User.Promoter.Models.Balance;
using Promotion = DorvoVan.UI.State.Features.User.Promoter.Models.Promotion;

namespace DorvoVan.UI.State.Features.User.Promoter.Adapters;

public class PromoterAdapter : IAdapter<Models.Promoter, API.Clients.BillingService.Promoter> {
    /// <summary>
    /// One balance adapter serves the current, earnings and paid balances, since all three use the
    /// same remote type.
    /// </summary>
    public PromoterAdapter(IAdapter<Models.Profile, API.Clients.BillingService.Profile> profileAdapter,
        IAdapter<Promotion, API.Clients.BillingService.Promotion> promotionAdapter, IAdapter<Balance, API.Clients.BillingService.Balance> balanceAdapter) {
        _profileAdapter = profileAdapter;
        _promotionAdapter = promotionAdapter;
        _balanceAdapter = balanceAdapter;
    }

    private readonly IAdapter<Models.Profile, API.Clients.BillingService.Profile> _profileAdapter;
    private readonly IAdapter<Promotion, API.Clients.BillingService.Promotion> _promotionAdapter;
    private readonly IAdapter<Balance, API.Clients.BillingService.Balance> _balanceAdapter;

    /// <summary>
    /// Null balances and a null profile stay null. Promotions has no such check, so the remote must
    /// supply a list; an empty one gives an empty immutable list, and otherwise the order is kept.
    /// </summary>
    public Models.Promoter ToLocal(API.Clients.BillingService.Promoter remote) {
        return new Models.Promoter {
            Id = remote.Id,
            CustId = remote.CustId,
            Email = remote.Email,
            Note = remote.Note,
            CurrentBalance = remote.CurrentBalance != null ? _balanceAdapter.ToLocal(remote.CurrentBalance) : null,
            EarningsBalance = remote.EarningsBalance != null ? _balanceAdapter.ToLocal(remote.EarningsBalance) : null,
            PaidBalance = remote.PaidBalance != null ? _balanceAdapter.ToLocal(remote.PaidBalance) : null,
            DefaultPromotionId = remote.DefaultPromotionId,
            DefaultRefId = remote.DefaultRefId,
            Profile = remote.Profile != null ? _profileAdapter.ToLocal(remote.Profile) : null,
            Promotions = remote.Promotions.Select(promotion => _promotionAdapter.ToLocal(promotion)).ToImmutableList()
        };
    }
}

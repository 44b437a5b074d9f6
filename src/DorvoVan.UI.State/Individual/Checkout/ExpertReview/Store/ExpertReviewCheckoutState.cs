/*
 * Adds an expert-review enabled flag and an optional price in cents to the shared checkout state;
 * unloading resets everything to defaults.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Checkout.ExpertReview.Store;

public record ExpertReviewCheckoutState : BaseCheckoutState, ILoadable<ExpertReviewCheckoutState>
{
    public bool ExpertReviewEnabled { get; init; }
    public int? ExpertReviewPriceInCents { get; init; }

    public ExpertReviewCheckoutState Unload() => Empty;
    
    /// <summary>
    /// Hides the base Empty so that each read gives a new default instance of this type.
    /// </summary>
    public new static ExpertReviewCheckoutState Empty => new();
}

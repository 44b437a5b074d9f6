/*
 * Tells the loading infrastructure how to load expert-review checkout: it dispatches
 * LoadExpertReviewCheckoutActionRequest, reports dependencies as always met, and subscribes to
 * nothing, so the callback passed to Subscribe is never invoked.
 */
using System;
using DorvoVan.UI.State.Features.Individual.Checkout.ExpertReview.Actions.LoadExpertReviewCheckout;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Checkout.ExpertReview.Store;

public class ExpertReviewCheckoutStateDependencyHandler : IStateDependencyHandler<ExpertReviewCheckoutState>
{
    public object CreateLoadStateAction() => new LoadExpertReviewCheckoutActionRequest();

    public bool CheckDependencies() => true;

    public IDisposable Subscribe(Action callback) => new DisposableGroup([]);
}

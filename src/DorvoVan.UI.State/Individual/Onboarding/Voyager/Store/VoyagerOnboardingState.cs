/*
 * Holds the Voyager onboarding flags, the created account id and two separate loading values,
 * starting unloaded with every flag false.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;

public record VoyagerOnboardingState : ILoadable<VoyagerOnboardingState>
{
    public bool VoyagerOnboardingComplete { get; init; } = false;
    public bool ShowErrorMessage { get; init; } = false;
    public Guid? CreatedVoyagerAccountId { get; init; } = null;
    public LoadingValue LoadingValue { get; init; } = LoadingValue.Unloaded;
    public LoadingValue ConsentStatusLoadingValue { get; init; } = LoadingValue.Unloaded;
    public bool HasApprovedTermsAndConditions { get; init; } = false;

    /// <summary>
    /// Returns a fresh default instance, so every property goes back to its initializer value.
    /// </summary>
    public VoyagerOnboardingState Unload() =>
        new();
}

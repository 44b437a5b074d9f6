/*
 * Requests a MetaMask sync-status load, tied through ILoadAction to MetaMaskOnboardingState.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Actions;

using DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;

public record LoadMetaMaskSyncStatusRequest : ILoadAction<MetaMaskOnboardingState>;

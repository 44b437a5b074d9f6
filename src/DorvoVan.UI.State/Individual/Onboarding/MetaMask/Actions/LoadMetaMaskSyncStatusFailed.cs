/*
 * Signals that loading the MetaMask sync status failed, carrying no data.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Actions;

public record LoadMetaMaskSyncStatusFailed;

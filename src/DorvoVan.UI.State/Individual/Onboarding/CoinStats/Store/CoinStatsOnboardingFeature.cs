/*
 * Registers the CoinStats onboarding state slice under its display name, starting from the empty
 * state.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Store;

public class CoinStatsOnboardingFeature : Feature<CoinStatsOnboardingState>
{
    public override string GetName() => "Individual - Onboarding - CoinStats";

    protected override CoinStatsOnboardingState GetInitialState() => CoinStatsOnboardingState.Empty;
}

/*
 * Onboarding step kinds numbered from 1, so the default value 0 matches no member.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.Enums;

public enum StepType
{
    Welcome = 1,
    Country,
    Accounts,
    Email,
    Final,
    LinkVoyagerAccount,
    CoinStatsAccounts,
    VoyagerTermsAndConditions,
    MetaMaskAccounts,
    PlatformPurpose
}

/*
 * Outcomes of a partner sync. Syncing is the default value.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.Enums;

public enum PartnerSyncStatus
{
    Syncing,
    NotSupported,
    RequiresRelinking,
    AlreadySynced,
    Skipped,
}

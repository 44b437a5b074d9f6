/*
 * Partner provider that takes every default from BasicPartnerProvider and supplies only its own
 * partner key, which is used in the redirect query.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Abstractions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using static DorvoVan.UI.State.Features.Individual.Onboarding.Store.Steps;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Partner.Services;

public class BydFiPartnerProvider : BasicPartnerProvider
{
    public override string Partner()
    {
        return "bydfi";
    }
}

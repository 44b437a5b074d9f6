/*
 * Supplies only the partner key "zengo", which PartnerStrategy.Resolve(string?) matches
 * case-insensitively; steps, texts, platform id and import behaviour are all inherited from
 * BasicPartnerProvider.
 */
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Individual.Onboarding.Abstractions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Enums;
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;
using static DorvoVan.UI.State.Features.Individual.Onboarding.Store.Steps;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using IStep = DorvoVan.UI.State.Features.Individual.Onboarding.Abstractions.IStep;

namespace DorvoVan.UI.State.Features.Individual.Partner.Services;
public class ZengoPartnerProvider : BasicPartnerProvider
{
  public override string Partner()
  {
    // Requests for "Zengo" or "ZENGO" also resolve here.
    return "zengo";
  }
}

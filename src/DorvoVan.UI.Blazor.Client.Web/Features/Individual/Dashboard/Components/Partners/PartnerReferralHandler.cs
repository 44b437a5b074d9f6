/*
 * Mounts the partner-specific referral handler only when three things hold: the individual state
 * has loaded, the resolved partner key equals one fixed value, and a partner token was supplied.
 * Otherwise it renders nothing, which removes any handler mounted earlier.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.Partners;

public class PartnerReferralHandler : StatefulComponent
{
    [Inject] public IPartnerStrategy PartnerStrategy { get; set; } = null!;
    [Inject] public IStateLoader<IndividualState> IndividualState { get; set; } = null!;

    [Parameter] public string? Partner { get; set; } = null!;
    [Parameter] public string? PartnerToken { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // String == is an ordinal, case-sensitive comparison, so a key that differs only in letter
        // case does not match.
        if (IndividualState.Value.LoadingValue is LoadingValue.Loaded && PartnerStrategy.Resolve(Partner).Partner() == "coinstats" && PartnerToken is not null)
        {
            __builder.OpenComponent<CoinStatsReferralHandler>(0);
            __builder.CloseComponent();
        }
    }
}

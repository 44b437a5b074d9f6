/*
 * Registers the promoter state slice with Fluxor under the name "Promoter", starting from
 * PromoterState.Empty.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Promoter.Store;

public class PromoterFeature : Feature<PromoterState>
{
    public override string GetName() => "Promoter";

    protected override PromoterState GetInitialState() => PromoterState.Empty;
}

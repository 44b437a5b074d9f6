/*
 * Requests a promoter load; Silent defaults to true, which keeps the loading flag unchanged when
 * the request is dispatched.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Features.User.Promoter.Store;

namespace DorvoVan.UI.State.Features.User.Promoter.Actions.LoadPromoter;

public record LoadPromoterActionRequest : ILoadAction<PromoterState>
{
    public bool Silent { get; init; } = true;
}

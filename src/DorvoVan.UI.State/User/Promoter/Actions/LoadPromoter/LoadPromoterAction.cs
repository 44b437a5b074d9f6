/*
 * Carries the adapted promoter that LoadPromoterReducer stores in PromoterState.
 */
using DorvoVan.UI.State.Features.User.Promoter.Models;

namespace DorvoVan.UI.State.Features.User.Promoter.Actions.LoadPromoter;

public record LoadPromoterAction(Models.Promoter Promoter);

/*
 * Carries the promoter returned by the billing service; UpdatePromoterReducer stores it in state.
 */
using DorvoVan.UI.State.Features.User.Promoter.Models;

namespace DorvoVan.UI.State.Features.User.Promoter.Actions.UpdatePromoter;

public record UpdatePromoterAction(Models.Promoter Promoter);

/*
 * Describes a support request to change a user's purchase for one tax year, using the chosen
 * purchase action.
 */
using DorvoVan.UI.State.Features.Support.Core.Enums;
using DorvoVan.UI.State.Features.Support.Core.Models;
using DorvoVan.UI.State.Infrastructure.Effects;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.UpdateUserPurchase;

public record UpdateUserPurchaseActionRequest : SupportAction
{
    public required string TaxYear { get; init; }
    public UserPurchaseAction Action { get; init; }
}

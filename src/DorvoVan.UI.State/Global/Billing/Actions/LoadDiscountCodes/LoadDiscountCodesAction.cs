/*
 * Action that carries a list of discount codes; it exposes one public list field.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Global.Billing.Models;

namespace DorvoVan.UI.State.Features.Global.Billing.Actions.LoadDiscountCodes;

public record LoadDiscountCodesAction
{
    /// <summary>
    /// Starts as an empty list when the initializer does not set it.
    /// </summary>
    public IImmutableList<DiscountCode> DiscountCodes = ImmutableList<DiscountCode>.Empty;
}

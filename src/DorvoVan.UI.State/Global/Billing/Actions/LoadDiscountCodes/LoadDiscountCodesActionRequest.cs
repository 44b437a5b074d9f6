using DorvoVan.UI.State.Features.Global.Billing.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;

namespace DorvoVan.UI.State.Features.Global.Billing.Actions.LoadDiscountCodes;

/// <summary>
/// Represents an action request to ensure that discount codes are loaded
/// </summary>
public record LoadDiscountCodesActionRequest : ILoadAction<GlobalBillingState>;

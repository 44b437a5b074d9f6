/*
 * Blazor table component that takes a list of discount codes and a separate loading-state map
 * keyed by code id, then looks up each row's loading state by that id.
 */
using DorvoVan.UI.State.Features.Global.Billing.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;
using System.Collections.Immutable;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Components;

public partial class DiscountCodeTable : ComponentBase
{
    [Parameter]
    public IEnumerable<DiscountCode> DiscountCodes { get; set; } = new List<DiscountCode>();

    [Parameter]
    public IImmutableDictionary<string, LoadingValue> DiscountCodesLoading { get; set; }
        = ImmutableDictionary<string, LoadingValue>.Empty;

    /// <summary>
    /// Ids missing from the map yield LoadingValue's default instead of throwing, so the map can
    /// hold only codes that are currently loading.
    /// </summary>
    private LoadingValue LoadingValueForCode(string id)
        => DiscountCodesLoading.GetValueOrDefault(id);
}

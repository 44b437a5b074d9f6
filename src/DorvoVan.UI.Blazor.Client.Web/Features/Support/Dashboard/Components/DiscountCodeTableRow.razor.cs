/*
 * Renders one discount code row, deriving the percent text, status text and toggle button style
 * from IsEnabled. Toggling dispatches a Fluxor request for the opposite enabled state and does not
 * change DiscountCode locally.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Billing.Actions.SetDiscountCodeStatus;
using DorvoVan.UI.State.Features.Global.Billing.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Components;

public partial class DiscountCodeTableRow : ComponentBase
{
    [Inject]
    public IDispatcher Dispatcher { get; set; }

    [Parameter]
    public DiscountCode DiscountCode { get; set; }

    [Parameter]
    public LoadingValue LoadingValue { get; set; }

    /// <summary>
    /// The value is shown as stored, with no scaling: DiscountPercent 15 renders as "15%".
    /// </summary>
    private string AmountPercent => $"{DiscountCode.DiscountPercent}%";

    private string Status => DiscountCode.IsEnabled ? "Enabled" : "Disabled";

    private DisplayType ToggleButtonDisplayType
        => DiscountCode.IsEnabled ? DisplayType.Primary : DisplayType.Danger;

    private string ToggleButtonTitle
        => DiscountCode.IsEnabled ? "Disable Code" : "Enable Code";

    private void ToggleCodeStatus()
    {
        SetDiscountCodeStatusActionRequest request = new()
        {
            Id = DiscountCode.Id,
            Enabled = !DiscountCode.IsEnabled
        };
        Dispatcher.Dispatch(request);
    }
}

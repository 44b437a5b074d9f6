/*
 * Code-behind for a Blazor component that shows one capital gain line: a header, a value in local
 * currency, and optional warnings that raise the cascading callbacks for a missing cost basis or a
 * missing historical price. Currency formatting uses the culture held in the injected individual
 * state, and the layout classes switch on Mobile.
 */
using DorvoVan.Numerics;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionSummary;

public partial class TransactionCapitalGainItem : ComponentBase
{
    [Inject] public IStateLoader<IndividualState> IndividualState { get; set; } = null!;
    [CascadingParameter(Name = "OnMissingHistoricalPriceClick")]
    public EventCallback OnMissingHistoricalPriceClicked { get; set; }
    [CascadingParameter(Name = "OnMissingCostBasisClick")]
    public EventCallback OnMissingCostBasisClicked { get; set; }

    [Parameter] public string Header { get; set; } = null!;
    [Parameter] public TransactionCapitalGainsValueModel CapitalGain { get; set; } = null!;
    [Parameter] public bool ShowMissingBasisWarning { get; set; }
    [Parameter] public bool ShowMissingHistoricalPriceWarning { get; set; }
    [Parameter] public bool Mobile { get; set; }

    [Parameter] public string ValueClass { get; set; } = "text-gray-800";
    [Parameter] public Placement? TooltipPlacement { get; set; } = Placement.Right;

    [Parameter] public RenderFragment? TooltipContent { get; set; }

    private string GetFormattedValue(BigDecimal? value)
    {
        // A null value is shown as zero in local currency with two decimals, not left blank.
        return value == null
            ? BigDecimal.Zero.ToLocalCurrency(IndividualState.Value.CultureInfo, 2)
            : value.Value.ToLocalCurrency(IndividualState.Value.CultureInfo, 2);
    }
    
    private string WrapperClass => Mobile ? "flex items-center justify-between py-2.5 px-4 w-full gap-x-2" : "gap-y-1.5";
    /// <summary>
    /// On mobile the wrapper is a flex row, and ml-auto pushes the value to its right edge.
    /// </summary>
    private string ValueClasses => Mobile ? ValueClass + " ml-auto" : ValueClass;

    /// <summary>
    /// The "Partial" text appears only when CapitalGain is set and Exists is true; a null
    /// CapitalGain or a false Exists gives the plain message.
    /// </summary>
    private string MissingCostBasisMessage => CapitalGain?.Exists == true ? "Partial Missing Cost Basis. Click to review." : "Missing Cost Basis. Click to review.";
}

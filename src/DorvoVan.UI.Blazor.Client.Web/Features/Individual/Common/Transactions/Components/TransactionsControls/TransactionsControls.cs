/*
 * A toolbar for the transactions list, driven by parameters. The parent supplies the drawer and
 * filter state and the callbacks for the filters, clear-filters and display-mode buttons. The
 * component turns that state into class strings. Hidden buttons fade out through opacity with
 * pointer-events-none instead of being removed, so they keep their place in the layout and animate
 * over 500ms.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Services.JSRuntime;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionsControls;

public partial class TransactionsControls : ComponentBase
{
    [Inject]
    public required IJSRuntimeService JSRuntime { get; set; }

    [Parameter]
    public EventCallback OnFiltersClicked { get; set; }

    /// <summary>
    /// Reports the chosen display mode to the parent, while the parent passes the current mode back
    /// in through TransactionDisplayMode.
    /// </summary>
    [Parameter]
    public EventCallback<VirtualScrollDisplayMode> OnDisplayModeButtonClicked { get; set; }

    [Parameter]
    public bool DrawerOpen { get; set; }

    [Parameter]
    public bool ClearFiltersVisible { get; set; }

    [Parameter]
    public EventCallback OnClearFiltersClicked { get; set; }

    [Parameter]
    public VirtualScrollDisplayMode TransactionDisplayMode { get; set; }

    /// <summary>
    /// When the parent leaves this unset, the null concatenates as empty, so only the built-in
    /// classes remain.
    /// </summary>
    [Parameter]
    public string WrapperClass { get; set; } = null!;

    [Parameter]
    public string FiltersButtonClass { get; set; } = null!;

    private const int TransactionCountThreshold = 20;

    private string WrapperClasses => WrapperClass + " flex items-center justify-center";

    private string ClearFiltersButtonClasses => ClearFiltersButtonVisibleClasses + " ml-auto font-semibold text-lg transition-opacity duration-500";

    /// <summary>
    /// While the button is invisible, it still takes up its space but cannot be clicked.
    /// </summary>
    private string ClearFiltersButtonVisibleClasses => ClearFiltersVisible
        ? "opacity-100"
        : "opacity-0 pointer-events-none";

    private string FiltersButtonClasses => FiltersButtonClass + " " + FiltersButtonOpenClasses + " font-semibold text-lg transition-opacity duration-500";

    private string FiltersButtonOpenClasses => DrawerOpen
        ? "opacity-0 pointer-events-none"
        : "opacity-100";

    private string FiltersButtonDividerClasses => "transition-opacity hidden sm:flex h-5 w-px bg-gray-400 duration-500 " + FiltersButtonDividerOpenClasses;

    /// <summary>
    /// Uses the same condition as FiltersButtonOpenClasses, so the divider fades together with the
    /// filters button when the drawer opens.
    /// </summary>
    private string FiltersButtonDividerOpenClasses => DrawerOpen
        ? "opacity-0 pointer-events-none"
        : "opacity-100";
}

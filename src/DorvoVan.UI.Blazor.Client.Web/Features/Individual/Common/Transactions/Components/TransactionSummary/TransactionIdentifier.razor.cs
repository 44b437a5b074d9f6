/*
 * Renders a "Transaction ID" label and value for the cascaded Transaction. It gathers that
 * transaction's bases that carry a usable identifier, with one entry per distinct identifier. When
 * exactly one remains it shows a single TransactionIdentifierDisplay. Otherwise it shows a Menu
 * whose expander toggles a list with one display per identifier. The Mobile flag only switches
 * between a right-aligned column and a full-width row layout.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Size = DorvoVan.UI.Blazor.Components.Enums.Size;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionSummary;

public class TransactionIdentifier : StatefulComponent
{
    [CascadingParameter(Name = "Transaction")]
    public required Transaction Transaction { get; set; }
    
    [Parameter]
    public bool Mobile { get; set; }

    /// <summary>
    /// Recomputed on every access, so the render path rebuilds the set each time it reads it. Null
    /// entries and null or empty identifiers are dropped, and duplicates keep only the first base
    /// seen. For example, bases with identifiers "A", "A", "" and "B" leave two entries, which
    /// selects the menu branch.
    /// </summary>
    private ISet<TransactionBase> TransactionsWithId => Transaction.AllTransactionBases
        .Where(tx => tx?.TransactionId is not null and not "")
        .DistinctBy(tx => tx.TransactionId)
        .ToHashSet();

    private string WrapperClass => !Mobile
        ? "flex flex-grow-0 flex-col items-end"
        : "flex flex-grow-0 flex-row items-center w-full";

    /// <summary>
    /// On desktop the label sits above the value, so it gets a bottom margin; on mobile it sits
    /// beside the value and only keeps the common weight.
    /// </summary>
    private string LabelClass => !Mobile
        ? "font-medium mb-1.5"
        : LabelCommonClass;

    private const string WrapperCommonClass = "flex flex-grow-0";
    private const string LabelCommonClass = "font-medium";

    /// <summary>
    /// Filled by the reference capture on the Menu below; the expander fragment reads it to toggle
    /// the menu and to pick the arrow direction.
    /// </summary>
    private Menu? _menuRef;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", WrapperClass);
        __builder.OpenElement(2, "div");
        __builder.AddAttribute(3, "class", LabelClass);
        __builder.AddMarkupContent(4, "\n        Transaction ID\n    ");
        __builder.CloseElement();
        __builder.AddMarkupContent(5, "\n    ");
        __builder.OpenElement(6, "div");
        __builder.AddAttribute(7, "class", "ml-auto md:ml-0");
        // Any count other than one, including zero, takes the menu branch, so an empty set renders
        // a "Multiple Ids" menu with no items.
        if (TransactionsWithId.Count == 1)
        {
            __builder.OpenComponent<TransactionIdentifierDisplay>(8);
            __builder.AddComponentParameter(9, "TransactionBase", TransactionsWithId.First());
            __builder.CloseComponent();
        }
        else
        {
            __builder.OpenComponent<Menu>(10);
            __builder.AddComponentParameter(11, "Width", "w-fit");
            __builder.AddAttribute(12, "Expander", (RenderFragment<bool>)(context => __builder2 =>
            {
                __builder2.OpenElement(13, "div");
                __builder2.AddAttribute(14, "class", "flex cursor-pointer text-primary-400 text-lg font-semibold items-center");
                // Clicking the expander row calls the captured menu's own ToggleExpand, so
                // expansion state lives in the Menu rather than here.
                __builder2.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _menuRef.ToggleExpand));
                __builder2.AddMarkupContent(16, "\n                        Multiple Ids\n");
                // The arrow mirrors the menu state: up while expanded, down while collapsed.
                if (_menuRef.Expanded)
                {
                    __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(17);
                    __builder2.AddComponentParameter(18, "Type", IconType.ArrowUp);
                    __builder2.AddComponentParameter(19, "Size", Size.Small);
                    __builder2.AddComponentParameter(20, "Class", "text-primary-400 ml-2.5");
                    __builder2.CloseComponent();
                }
                else
                {
                    __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(21);
                    __builder2.AddComponentParameter(22, "Type", IconType.ArrowDown);
                    __builder2.AddComponentParameter(23, "Size", Size.Small);
                    __builder2.AddComponentParameter(24, "Class", "text-primary-400 ml-2.5");
                    __builder2.CloseComponent();
                }
                __builder2.CloseElement();
            }));
            __builder.AddAttribute(25, "Items", (RenderFragment)(__builder2 =>
            {
                foreach (var tx in TransactionsWithId)
                {
                    __builder2.OpenComponent<MenuItem>(26);
                    // A null highlight and non-clickable items make each row a plain container for
                    // the identifier display, which supplies its own buttons.
                    __builder2.AddComponentParameter(27, "HighlightType", (DisplayType?)null);
                    __builder2.AddComponentParameter(28, "Clickable", false);
                    __builder2.AddAttribute(29, "ChildContent", (RenderFragment)(__builder3 =>
                    {
                        __builder3.OpenComponent<TransactionIdentifierDisplay>(30);
                        __builder3.AddComponentParameter(31, "TransactionBase", tx);
                        __builder3.CloseComponent();
                    }));
                    // Keys each item by the base's Id so Blazor's diffing keeps each row's
                    // component matched to the same transaction when the set changes between
                    // renders.
                    __builder2.SetKey(tx.Id);
                    __builder2.CloseComponent();
                }
            }));
            __builder.AddComponentReferenceCapture(32, __value => _menuRef = (Menu)__value);
            __builder.CloseComponent();
        }
        __builder.CloseElement();
        __builder.CloseElement();
    }
}

/*
 * Renders the row's selection checkbox and reports each toggle upward. Selected, Transaction and
 * the OnSelect callback arrive as named cascading values, and Props supplies the row item. The
 * injected Fluxor state tells whether that row is expanded. A click invokes OnSelect with the
 * transaction id and the negation of the current Selected value. The checkbox only shows the
 * cascaded Selected value, so its display changes when a new value is cascaded in.
 */
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides;

// Inside the namespace, so it wins over the Transaction components of the enclosing namespaces.
using Transaction = DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction;

public class TransactionCheckboxAside : ComponentBase
{
    [Inject]
    public required IState<TransactionDetailsState> TransactionDetailsState { get; set; }

    /// <summary>
    /// The nullable callback is dereferenced with ! in HandleClick, so a click throws unless an
    /// ancestor cascades a value named "OnSelect".
    /// </summary>
    [CascadingParameter(Name = "OnSelect")]
    public EventCallback<(long, bool)>? OnSelect { get; set; }

    [CascadingParameter(Name = "Selected")]
    public bool Selected { get; set; }

    [CascadingParameter(Name = "Transaction")]
    public required Transaction Transaction { get; set; }
    
    /// <summary>
    /// Props.Item is the key used to ask the details state whether this row is expanded.
    /// </summary>
    [CascadingParameter]
    public RowParams<long> Props { get; set; } = default!;
    
    [Parameter]
    public bool Hidden { get; set; }

    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// The value passed by the checkbox is not read; the new state is computed as !Selected, so an
    /// unselected row sends (Id, true).
    /// </summary>
    private void HandleClick()
    {
        OnSelect!.Value.InvokeAsync((Transaction.Id, !Selected));
    }
    
    private string CheckboxClasses => $"{CheckboxVisibleClasses} {Class} mr-2.5 leading-3";

    /// <summary>
    /// Hidden takes precedence over everything. An unselected, collapsed row stays visible on small
    /// screens but, from the lg breakpoint up, shows only while the row group is hovered. A
    /// selected or expanded row is always visible.
    /// </summary>
    private string CheckboxVisibleClasses
    {
        get
        {
            if (Hidden)
            {
                return "opacity-0 pointer-events-none";
            }

            if (!Selected && !TransactionDetailsState.Value.TransactionIsExpanded(Props.Item))
            {
                return "opacity-100 pointer-events-auto lg:opacity-0 lg:group-hover:opacity-100";
            }

            return "opacity-100 pointer-events-auto";
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", CheckboxClasses);
        // Stops the click from bubbling, so toggling the checkbox does not also fire onclick
        // handlers on enclosing elements.
        builder.AddEventStopPropagationAttribute(2, "onclick", true);
        builder.OpenComponent<Checkbox>(3);
        builder.AddComponentParameter(4, "Value", Selected);
        builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<bool>(this, HandleClick));
        builder.AddComponentParameter(6, "ValueExpression", (Expression<Func<bool>>)(() => Selected));
        builder.AddComponentParameter(7, "For", (Expression<Func<bool>>)(() => Selected));
        builder.CloseComponent();
        builder.CloseElement();
    }
}

/*
 * Builds the row's render tree by hand. An outer keyed div carries data-page, data-row and data-id
 * attributes and captures RowRef. A chain of named CascadingValue components then passes the modal
 * callbacks, the transaction, selection and feature flags to whatever the fragments render.
 * Inside, BuildRowContent chooses between a tap-to-open mobile row and a click-to-expand desktop
 * row, which has an optional Ignored tooltip and a details panel that holds Content only while
 * expanded.
 */
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;


public partial class TransactionRow
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", WrapperClasses);
        builder.AddMultipleAttributes(2, new Dictionary<string, object>
        {
            { "data-page", PageNumber },
            { "data-row", RowIndex },
            { "data-id", Transaction.Id }
        });
        // Keying by Key lets the renderer match this element across list updates instead of
        // matching by position.
        builder.SetKey(Key);
        builder.AddElementReferenceCapture(3, element => RowRef = element);

        // Each call nests the next as its child content, so the order here is the nesting order.
        // Values passed with isFixed true are not tracked after the first render, so later changes
        // to them do not reach descendants. Transaction, OnSelect, Selected and
        // EnablePortfolioData are not fixed and do update.
        AddCascadingValue(builder, 4, OnMissingHistoricalPriceClick, EventCallback.Factory.Create(this, HandleMissingHistoricalPriceClicked), true, costBasisBuilder =>
            AddCascadingValue(costBasisBuilder, 5, OnMissingCostBasisClick, EventCallback.Factory.Create(this, HandleMissingCostBasisClicked), true, transactionBuilder =>
                AddCascadingValue(transactionBuilder, 6, "Transaction", Transaction, false, onSelectBuilder =>
                    AddCascadingValue(onSelectBuilder, 7, "OnSelect", OnSelect, false, selectedBuilder =>
                        AddCascadingValue(selectedBuilder, 8, "Selected", Selected, false, portfolioBuilder =>
                            AddCascadingValue(portfolioBuilder, 9, "EnablePortfolioData", EnablePortfolioData, false, notesBuilder =>
                                AddCascadingValue(notesBuilder, 10, "EnableTransactionNotes", EnableTransactionNotes, true, BuildRowContent)))))));

        builder.CloseElement();
    }

    /// <summary>
    /// When both a Mobile fragment and a Mobile viewport are present, renders the mobile row and
    /// returns. Otherwise renders the optional debug label, the desktop row (wrapped in a tooltip
    /// when Ignored) and the details panel.
    /// </summary>
    private void BuildRowContent(RenderTreeBuilder builder)
    {
        if (HasMobile && MobileViewport)
        {
            // Sequence numbers 0 to 5 are used only in this branch and 6 to 19 only in the other,
            // so the diff can tell the two layouts apart.
            builder.OpenElement(0, "div");
            // Height is fixed to the scroller's PxHeight, and stopping click propagation keeps the
            // tap from reaching outer handlers.
            builder.AddAttribute(1, "style", $"height: {PxHeight}px;");
            builder.AddAttribute(2, "class", MobileRowWrapperClasses);
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleMobileExpanded));
            builder.AddEventStopPropagationAttribute(4, "onclick", true);
            builder.AddContent(5, Mobile);
            builder.CloseElement();
            return;
        }

        // Built as a fragment so the same row markup can either be placed directly or handed to
        // the tooltip as its child. Its sequence numbers belong to its own builder.
        RenderFragment content = rowBuilder =>
        {
            rowBuilder.OpenElement(0, "div");
            rowBuilder.AddAttribute(1, "style", $"height: {PxHeight}px;");
            rowBuilder.AddAttribute(2, "class", RowWrapperClasses);
            rowBuilder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleExpandedToggled));
            rowBuilder.AddEventStopPropagationAttribute(4, "onclick", true);
            rowBuilder.OpenElement(5, "div");
            rowBuilder.AddAttribute(6, "class", RowClasses);
            rowBuilder.AddContent(7, Left);
            rowBuilder.OpenElement(8, "div");
            rowBuilder.AddAttribute(9, "class", RowBodyClass);
            rowBuilder.AddContent(10, Body);
            rowBuilder.CloseElement();
            rowBuilder.AddContent(11, Right);
            rowBuilder.CloseElement();
            rowBuilder.CloseElement();
        };

        if (Debug)
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "absolute -left-7 mr-3 font-bold text-yellow-400");
            builder.AddContent(8, Transaction.PlatformTransactionId);
            builder.CloseElement();
        }

        if (Ignored)
        {
            builder.OpenComponent<Tooltip>(9);
            builder.AddComponentParameter(10, "Placement", (Placement?)Placement.Top);
            builder.AddComponentParameter(11, "WrapperClass", IgnoredTooltipWrapperClass);
            builder.AddComponentParameter(12, "NamedGroup", IgnoredTooltipNamedGroup);
            builder.AddComponentParameter(13, "HoverClass", IgnoredTooltipHoverClass);
            builder.AddComponentParameter(14, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(0, content)));
            builder.AddComponentParameter(15, "ContentRenderFragment", (RenderFragment)(tooltipBuilder => tooltipBuilder.AddContent(0, "This transaction doesn’t affect your tax report")));
            builder.CloseComponent();
        }
        else
        {
            builder.AddContent(16, content);
        }

        // The details container is always present so the max-height transition has an element to
        // animate, while Content is added only when Expanded.
        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", DetailsClasses);
        if (Expanded)
        {
            builder.AddContent(19, Content);
        }
        builder.CloseElement();
    }

    private static void AddCascadingValue<TValue>(RenderTreeBuilder builder, int sequence, string name, TValue value, bool isFixed, RenderFragment childContent)
    {
        builder.OpenComponent<CascadingValue<TValue>>(sequence);
        builder.AddComponentParameter(0, "Name", name);
        builder.AddComponentParameter(1, "IsFixed", isFixed);
        builder.AddComponentParameter(2, "Value", value);
        builder.AddComponentParameter(3, "ChildContent", childContent);
        builder.CloseComponent();
    }
}

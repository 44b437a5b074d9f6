/*
 * Renders a titled panel listing sent rows, then received rows, with one AddPositionRecord child
 * per row. When a child reports an edited row, EditRowAtIndex writes it back into the matching
 * list at that row's position. It then raises OnRowsChanged with that same list. The lists are
 * changed in place, so the parent's list objects already hold the edit. Sent rows are shown as
 * fiat cost-basis inputs with fixed labels, while received rows keep the child's default labels.
 */
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal;

public class AddPositionPanel : ComponentBase
{
    [Parameter]
    public string Title { get; set; } = string.Empty;

    [Parameter]
    public List<TRecord> SentRows { get; set; } = [];

    [Parameter]
    public List<TRecord> ReceivedRows { get; set; } = [];

    [Parameter]
    public IReadOnlySet<Tag> SentTags { get; set; } = new HashSet<Tag>();

    [Parameter]
    public IReadOnlySet<Tag> ReceivedTags { get; set; } = new HashSet<Tag>();

    [Parameter]
    public EventCallback<RowsChangedArgs> OnRowsChanged { get; set; }

    /// <summary>
    /// Picks the list by recordType, replaces one element and hands the whole list to the parent.
    /// </summary>
    private async Task EditRowAtIndex(TRecord row, int index, TRecordType recordType)
    {
        var rows = recordType is TRecordType.Sent
            ? SentRows
            : ReceivedRows;
        // The index was captured at render time. If the list has since been shortened, it can be
        // out of range, and the edit is then dropped without notifying the parent.
        if (index < 0 || index >= rows.Count)
        {
            return;
        }

        rows[index] = row;
        await OnRowsChanged.InvokeAsync(new(rows, true, recordType));
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex flex-col gap-y-2.5");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "text-lg font-medium");
        builder.AddContent(4, Title);
        builder.CloseElement();

        builder.AddMarkupContent(5, "\n    ");

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "my-2");

        if (SentRows.Any())
        {
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "flex flex-col gap-y-2.5");
            // Pairing each item with its position gives every callback closure its own index; with
            // rows [A, B, C], editing B calls EditRowAtIndex(row, 1, Sent).
            foreach (var (index, sentRow) in SentRows.Select((item, i) => (i, item)))
            {
                builder.OpenComponent<AddPositionRecord>(10);
                builder.AddComponentParameter(11, "Row", sentRow);
                builder.AddComponentParameter(12, "OnRowChanged",
                    EventCallback.Factory.Create<TRecord>(this, row => EditRowAtIndex(row, index, TRecordType.Sent)));
                // A non-null IsFiat makes the child preselect the individual's fiat currency when
                // it initializes.
                builder.AddComponentParameter(13, "IsFiat", (bool?)true);
                builder.AddComponentParameter(14, "AssetLabel", "Fiat Currency");
                builder.AddComponentParameter(15, "InputLabel", "Cost Basis");
                builder.AddComponentParameter(16, "InputDescription", "Purchase price");
                // Keys are positions and are unique within this wrapper div; received rows live in
                // a separate div, so their keys 0, 1, ... do not clash with these.
                builder.SetKey(index);
                builder.CloseComponent();
            }

            builder.CloseElement();
        }

        if (ReceivedRows.Any())
        {
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "flex flex-col gap-y-2.5");
            foreach (var (index, receivedRow) in ReceivedRows.Select((item, i) => (i, item)))
            {
                builder.OpenComponent<AddPositionRecord>(19);
                builder.AddComponentParameter(20, "Row", receivedRow);
                builder.AddComponentParameter(21, "OnRowChanged",
                    EventCallback.Factory.Create<TRecord>(this, row => EditRowAtIndex(row, index, TRecordType.Received)));
                builder.SetKey(index);
                builder.CloseComponent();
            }

            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
    }
}

/*
 * A collapsible panel listing records of one type, whose add, edit and delete actions report the
 * row list to the parent through OnRowsChanged. Edit and delete change the Rows parameter list in
 * place and pass that same list with true. Add, and expanding an empty panel, pass a new list with
 * one fresh TRecord and false, leaving Rows unchanged until the parent passes it back. Price items
 * are looked up by asset.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.ExpansionPanel;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal;
public partial class AddTransactionPanel : ComponentBase
{
    [Parameter]
    public string Title { get; set; } = string.Empty;

    [Parameter]
    public TRecordType RecordType { get; set; }

    [Parameter]
    public List<TRecord> Rows { get; set; } = [];

    [Parameter]
    public IReadOnlySet<Tag> Tags { get; set; } = new HashSet<Tag>();

    [Parameter]
    public List<TPriceItem> PriceItems { get; set; } = [];

    [Parameter]
    public EventCallback<RowsChangedArgs> OnRowsChanged { get; set; }

    [Parameter]
    public EventCallback<TPriceItem> OnPriceOverrideRevealed { get; set; }

    private ExpansionPanel? _expansionRef;
    /// <summary>
    /// For example, Title "Buys" with three rows shows "Buys (3)".
    /// </summary>
    private string CompleteTitle => $"{Title} ({Rows.Count})";
    private bool _expanded = default;

    /// <summary>
    /// Until the panel reference is set, this falls back to the gray class.
    /// </summary>
    private string PanelClass =>
        _expansionRef?.Expanded is true
            ? "bg-primary-100 px-3 py-1"
            : "bg-gray-100 px-3 py-1";

   
    /// <summary>
    /// This returns the first item whose Asset matches, or null.
    /// </summary>
    private TPriceItem? GetPriceItem(string asset) => PriceItems.Find(pi => pi.Asset == asset);

    /// <summary>
    /// The fallback placeholder is not added to PriceItems, so each call for a missing asset builds
    /// a new one.
    /// </summary>
    private TPriceItem PriceItemForRow(TRecord row) => GetPriceItem(row.Asset) ?? new() { Source = (int)PriceSourceEnum.Unknown, Amount = null, Asset = row.Asset };

    // Creates the PriceItem if it doesn't exist
    private void CheckPriceItems(string assetId)
    {
        // Because the item is added only when absent, repeated calls for the same asset leave one
        // entry.
        if (GetPriceItem(assetId) is null)
            PriceItems.Add(new() { Source = (int)PriceSourceEnum.Unknown, Amount = null, Asset = assetId });
    }

    private async Task EditRowAtIndex(TRecord row, int index)
    {
        // An out-of-range index is ignored without notifying the parent.
        if (index < 0 || index >= Rows.Count) return;

        Rows[index] = row;
        await OnRowsChanged.InvokeAsync(new RowsChangedArgs(Rows, true, RecordType));
    }

    private async Task SetExpanded(bool expanded) 
    {
        // Expanding an empty panel asks the parent to add one blank row, so an opened panel never
        // shows zero rows.
        if (Rows.Count == 0 && expanded)
            await OnRowsChanged.InvokeAsync(new RowsChangedArgs([.. Rows, new TRecord(RecordType, Tags)], false, RecordType));

        _expanded = expanded;
    }

    private async Task AddRow()
    {
        await OnRowsChanged.InvokeAsync(new RowsChangedArgs([.. Rows, new TRecord(RecordType, Tags)], false, RecordType));

        // The panel opens after the row request if it was collapsed. A null reference skips the
        // toggle.
        if (_expansionRef?.Expanded is false)
            await _expansionRef.ToggleExpansion();
    }

    private async Task DeleteRowAtIndex(int index)
    {
        if (index < 0 || index >= Rows.Count) return;

        Rows.RemoveAt(index);
        await OnRowsChanged.InvokeAsync(new RowsChangedArgs(Rows, true, RecordType));

        // Deleting the last row records the panel as collapsed, with no new-row request because
        // expanded is false.
        if (Rows.Count == 0)
            await SetExpanded(false);
    }
}

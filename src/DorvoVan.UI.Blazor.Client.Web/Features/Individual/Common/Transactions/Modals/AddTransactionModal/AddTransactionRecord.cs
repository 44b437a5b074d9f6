/*
 * Backs one editable row of the add-transaction modal, holding an asset, an amount and a total
 * value. Amounts and prices are parsed with the culture from the injected individual state. When
 * the amount changes and no custom price is shown, the total is recomputed as amount times the
 * price item's amount, and the parent is notified through OnRowChanged. Revealing a custom price
 * passes a price item to the parent and sets the override flag. Clearing the custom price resets
 * the price, the total and the flag.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Assets.Components;
using DorvoVan.UI.Blazor.Components.Common.BoundingClientRectProvider;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Client.Web.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal;

public partial class AddTransactionRecord<TRecord, TPriceItem>
    where TRecord : global::DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal.TRecord, new()
    where TPriceItem : global::DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal.TPriceItem, new()
{
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
    [Parameter] public TRecord Row { get; set; } = new();
    [Parameter] public EventCallback<TRecord> OnRowChanged { get; set; }
    [Parameter] public EventCallback OnRowDeleted { get; set; }
    [Parameter] public TPriceItem? PriceItem { get; set; }
    [Parameter] public EventCallback<TPriceItem> OnPriceOverrideRevealed { get; set; }
    [Parameter] public EventCallback<string?> OnAssetChanged { get; set; }
    [Parameter] public bool Visible { get; set; }

    private ElementReference _rowRef;
    /// <summary>
    /// Model for the "only my assets" checkbox, which starts checked.
    /// </summary>
    private AssetForm _assetCheckboxModel = new();
    private AssetPicker<string>? _assetPicker;
    private bool _priceOverrideVisible;

    /// <summary>
    /// Yields null when the total fails to parse or equals zero, so a zero total shows nothing;
    /// otherwise the total is formatted to two decimals in the state's culture.
    /// </summary>
    private string? CalculatedRecordValue =>
        TryParseCurrency(Row.TotalRecordValue, out var total) && total != 0
            ? total.ToLocalCurrency(IndividualState.Value.CultureInfo, 2)
            : null;

    private const string AssetPickerOuterClass = "rounded flex-1 my-1 w-full md:w-0 md:max-w-[50%]";
    private const string AmountOuterClass = "my-1 flex flex-col w-full flex-1";

    private async Task HandleAmountChanged(string? val)
    {
        Row.Amount = val ?? string.Empty;

        // While a custom price is shown, the total is left as it is rather than recomputed from
        // the price item.
        if (!_priceOverrideVisible)
        {
            if (TryParseCurrency(val, out var assetAmount)
                && TryParseCurrency(PriceItem?.Amount, out var historicalPrice)
                && TryDecimalOperation(historicalPrice, assetAmount, multiplication: true, out var calculatedValue))
            {
                // Example: amount "2" and price "1,500.50" in en-US give 3001.00, shown as
                // "3,001.00". The format keeps two to eight decimals.
                Row.TotalRecordValue = calculatedValue.ToString("#,0.00######", IndividualState.Value.CultureInfo);
            }
            else
            {
                // A failed parse, a missing price or an overflow clears the total instead of
                // keeping an old value.
                Row.TotalRecordValue = null;
            }
        }

        await OnRowChanged.InvokeAsync(Row);
    }

    private async Task HandleAssetChanged(string? val)
    {
        Row.Asset = val;
        // Cleared so a total based on the previous asset's price does not carry over.
        Row.TotalRecordValue = null;

        if (val is not null)
            await OnAssetChanged.InvokeAsync(val);
    }

    private void ClearCustomPrice()
    {
        if (PriceItem is not null)
            PriceItem.Amount = null;
        Row.TotalRecordValue = null;
        _priceOverrideVisible = false;
    }

    private void ShowCustomPrice()
    {
        // With no price item yet, a new one is sent with no amount, the row's asset and the User
        // source.
        OnPriceOverrideRevealed.InvokeAsync(PriceItem ?? new TPriceItem
        {
            Amount = null,
            Asset = Row.Asset,
            Source = (int)OffChainAssetQuoteSource.User
        });
        _priceOverrideVisible = true;
    }

    private bool TryParseCurrency(string? value, out decimal parsedValue)
    {
        // NumberStyles.Any accepts currency symbols, group separators and signs. Null or
        // unparsable input returns false with zero.
        return decimal.TryParse(value, System.Globalization.NumberStyles.Any, IndividualState.Value.CultureInfo, out parsedValue);
    }

    private static bool TryDecimalOperation(decimal historical, decimal asset, bool multiplication, out decimal calculatedValue)
    {
        try
        {
            // A decimal overflow or a division by zero throws, and the catch turns that into false
            // with a zero result.
            calculatedValue = multiplication ? historical * asset : historical / asset;
            return true;
        }
        catch
        {
            calculatedValue = default;
            return false;
        }
    }

    public class AssetForm
    {
        public bool OnlyMyAssets { get; set; } = true;
    }
}

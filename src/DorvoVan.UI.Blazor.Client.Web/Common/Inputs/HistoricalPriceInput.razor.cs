/*
 * Input pair for a historical price per coin and a total value, kept consistent through the asset
 * amount: value = price × amount, and price = value ÷ amount. An edit to either field raises both
 * change callbacks. When parameters arrive, the value is recomputed from price and amount if it
 * differs. Parsing and formatting use the culture held in the individual state.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;
using System.Globalization;
using System.Linq.Expressions;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Inputs;

public partial class HistoricalPriceInput : StatefulComponent
{
    #region Constructor

    #endregion

    #region State

    [Inject]
    public required IState<IndividualState> IndividualState { get; set; }

    #endregion

    #region Refs

    #endregion

    #region Overrides

    protected override async Task OnParametersSetAsync()
    {
        // If any of the three strings fails to parse, the recomputation is skipped entirely.
        if (
            !TryParseCurrency(HistoricalValue, out decimal historicalValue) ||
            !TryParseCurrency(AssetAmount, out decimal assetAmount) ||
            !TryParseCurrency(HistoricalPrice, out decimal historicalPrice)
        ) return;

        var success = TryDecimalOperation(historicalPrice, assetAmount, true, out decimal calculatedValue);

        // Equality is numeric, so "10.0" and "10" count as equal; for example, price 2.5 and
        // amount 4 give 10, and a current value of 10 raises no event.
        if (calculatedValue == historicalValue || !success) return;

        await HistoricalValueChanged.InvokeAsync(calculatedValue.ToString(CultureInfo));

        await base.OnParametersSetAsync();
    }

    #endregion

    #region Parameters

    private CultureInfo CultureInfo => IndividualState.Value.CultureInfo;

    [Parameter]
    public string? AssetAmount { get; set; }

    [Parameter]
    public string? HistoricalPrice { get; set; }

    [Parameter]
    public Expression<Func<string?>>? HistoricalPriceExpression { get; set; }

    [Parameter]
    public EventCallback<string?> HistoricalPriceChanged { get; set; }

    [Parameter]
    public Expression<Func<string?>>? ForPrice { get; set; }

    [Parameter]
    public string? HistoricalValue { get; set; }

    [Parameter]
    public Expression<Func<string?>>? HistoricalValueExpression { get; set; }

    [Parameter]
    public EventCallback<string?> HistoricalValueChanged { get; set; }

    [Parameter]
    public Expression<Func<string?>>? ForValue { get; set; }

    #endregion

    #region UI

    #endregion

    #region Service Methods

    #endregion

    #region Methods

    /// <summary>
    /// NumberStyles.Any accepts currency symbols, group separators, signs and exponents as the
    /// culture defines them; null or blank input returns false.
    /// </summary>
    private bool TryParseCurrency(string? value, out decimal parsedValue)
        => decimal.TryParse(value, NumberStyles.Any, CultureInfo, out parsedValue);

    private async Task PriceChanged(string? val)
    {
        // An invalid price or amount clears the value with null; otherwise value = price × amount.
        // The typed price is forwarded last in either case.
        if (
            !TryParseCurrency(val, out decimal typed) ||
            !TryParseCurrency(AssetAmount, out decimal asset) ||
            !TryDecimalOperation(typed, asset, true, out decimal calculatedValue)
        )
        {
            await HistoricalValueChanged.InvokeAsync(null);
        }
        else
        {
            await HistoricalValueChanged.InvokeAsync(calculatedValue.ToString(CultureInfo));
        }

        await HistoricalPriceChanged.InvokeAsync(val);
    }

    private async Task ValueChanged(string? val)
    {
        // Derives price = value ÷ amount, so 100 and 4 give 25; an amount of 0 throws inside the
        // division, TryDecimalOperation turns that into false, and the price is cleared.
        if (
            !TryParseCurrency(val, out decimal typed) ||
            !TryParseCurrency(AssetAmount, out decimal asset) ||
            !TryDecimalOperation(typed, asset, false, out decimal calculatedValue)
        )
        {
            await HistoricalPriceChanged.InvokeAsync(null);
        }
        else
        {
            await HistoricalPriceChanged.InvokeAsync(calculatedValue.ToString(CultureInfo));
        }

        await HistoricalValueChanged.InvokeAsync(val);
    }

    /// <summary>
    /// Any exception from the decimal arithmetic, such as DivideByZeroException or
    /// OverflowException, yields false with a zero result.
    /// </summary>
    private static bool TryDecimalOperation(decimal historical, decimal asset, bool multiplication, out decimal calculatedValue)
    {
        try
        {
            calculatedValue = multiplication ? historical * asset : historical / asset;
            return true;
        }
        catch
        {
            calculatedValue = default;
            return false;
        }
    }

    private string HistoricalPriceInfoMessage => $"Price per coin ({IndividualState.Value.FiatCurrency.Name})";

    private string HistoricalValueInfoMessage => $"Total asset value ({IndividualState.Value.FiatCurrency.Name})";

    #endregion
}

/*
 * Shows market value against cost basis as a line chart drawn by JavaScript through ChartJsInterop
 * functions, all keyed by a per-instance GUID. After the first render the component registers a
 * DotNetObjectReference with JS and then pushes data and axis options. Later pushes follow each
 * market-value or cost-basis load action it observes. The legend texts are filled only when JS
 * calls back UpdateLegendValues, and the time-period buttons dispatch a new chart-data load.
 * Disposal asks JS to clean up the chart and releases the reference.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Charts.LegendItem;
using DorvoVan.UI.Blazor.Components.Common.Charts.LineChart;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadChartData;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadCostBasisTimeSeries;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadMarketValueTimeSeries;
using DorvoVan.UI.State.Features.Individual.Portfolio.Enums;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.Chart;

public class Chart : global::DorvoVan.UI.Blazor.Client.Web.Common.Components.StatefulComponent
{
    #region Fields

    /// <summary>
    /// These legend fields are null until JS first calls UpdateLegendValues for the matching
    /// dataset.
    /// </summary>
    private string? _firstLineValue;
    private string? _firstLinePercentChange;
    private const string FirstLineLabel = "Market Value";

    private string? _secondLineValue;
    private string? _secondLinePercentChange;
    private const string SecondLineLabel = "Cost Basis";

    private DotNetObjectReference<Chart>? _dotNetObjRef;
    /// <summary>
    /// The same id goes to LineChart and to every interop call, so several instances on one page
    /// address separate charts.
    /// </summary>
    private readonly string _chartId = Guid.NewGuid().ToString();

    /// <summary>
    /// The buttons render in this order, left to right.
    /// </summary>
    private static readonly List<TimePeriod> _timePeriods =
    [
        TimePeriod.Day,
        TimePeriod.Week,
        TimePeriod.Month,
        TimePeriod.Year,
        TimePeriod.AllTime
    ];

    #endregion

    #region Properties

    [Inject] public required IJSRuntimeService JSRuntime { get; set; }
    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Inject] public required IStateLoader<PortfolioState> PortfolioState { get; set; }
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }

    /// <summary>
    /// A fresh CultureInfo is built on each access, so setting zero currency and percent digits
    /// does not touch the culture object held in state.
    /// </summary>
    private CultureInfo GetCultureInfo =>
        new(IndividualState.Value.CultureInfo.Name)
        {
            NumberFormat = { CurrencyDecimalDigits = 0, PercentDecimalDigits = 0 }
        };

    #endregion

    #region Helpers

    /// <summary>
    /// Any period outside these five throws.
    /// </summary>
    private static string GetChartTimePeriodDisplayName(TimePeriod timePeriod) =>
        timePeriod switch
        {
            TimePeriod.Day => "1D",
            TimePeriod.Week => "1W",
            TimePeriod.Month => "1M",
            TimePeriod.Year => "1Y",
            TimePeriod.AllTime => "ALL",
            _ => throw new ArgumentOutOfRangeException(nameof(timePeriod), timePeriod, null)
        };

    /// <summary>
    /// Day and Week both use a day unit. Unlisted periods fall back to year instead of throwing.
    /// </summary>
    private static string GetChartTimePeriodUnit(TimePeriod timePeriod) =>
        timePeriod switch
        {
            TimePeriod.Day => "day",
            TimePeriod.Week => "day",
            TimePeriod.Month => "week",
            TimePeriod.Year => "month",
            TimePeriod.AllTime => "year",
            _ => "year"
        };

    #endregion

    #region Lifecycle

    /// <summary>
    /// Callbacks go through InvokeAsync so that UpdateChart runs on the renderer's synchronisation
    /// context.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        SubscribeToAction<LoadMarketValueTimeSeriesAction>(_ => InvokeAsync(UpdateChart));
        SubscribeToAction<LoadCostBasisTimeSeriesAction>(_ => InvokeAsync(UpdateChart));
    }

    /// <summary>
    /// Only the first render does interop, because the LineChart element must already exist.
    /// Registration comes before the first update, so JS holds the callbacks before it gets data.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!firstRender)
            return;

        await RegisterDotNetInstance();
        await UpdateChart();
        await base.OnAfterRenderAsync(firstRender);
    }

    /// <summary>
    /// Only JSException is caught and logged. The reference is released in finally in every case,
    /// but any other exception skips the base disposal.
    /// </summary>
    protected override async ValueTask DisposeAsyncCore(bool disposing)
    {
        try
        {
            await JSRuntime.InvokeVoidAsync("ChartJsInterop.cleanup", new { ChartId = _chartId });
        }
        catch (JSException ex)
        {
            Logger.LogError(ex, "Capital Gains Chart Javascript Error");
        }
        finally
        {
            _dotNetObjRef?.Dispose();
        }

        await base.DisposeAsyncCore(disposing);
    }

    #endregion

    #region Chart

    /// <summary>
    /// The x range comes from the Market Value dataset alone. For x values 100, 250 and 175 it is
    /// 100 to 250. With no data, no such dataset, or an empty one, both bounds stay null.
    /// </summary>
    private async Task UpdateChart()
    {
        double? minX = null;
        double? maxX = null;

        // The comparison with true also covers Data being null.
        if (PortfolioState.Value.ChartValues.Data?.Datasets.Any(x => x.Id == FirstLineLabel) == true)
        {
            var dataSet = PortfolioState.Value.ChartValues.Data.Datasets.First(x => x.Id == FirstLineLabel);
            if (dataSet.Data.Count != 0)
            {
                minX = dataSet.Data.Min(x => x.X);
                maxX = dataSet.Data.Max(x => x.X);
            }
        }

        await UpdateChartWithOptions(minX, maxX);
    }

    private async Task UpdateChartWithOptions(double? minX, double? maxX)
    {
        await JSRuntime.InvokeVoidAsync("ChartJsInterop.updateChartOptions", new
        {
            ChartId = _chartId,
            Unit = GetChartTimePeriodUnit(PortfolioState.Value.ChartValues.SelectedTimePeriod),
            Labels = new List<string> { FirstLineLabel, SecondLineLabel },
            Data = PortfolioState.Value.ChartValues.Data,
            MinX = minX,
            MaxX = maxX
        });
    }

    /// <summary>
    /// The object initializer sets TimePeriod after the constructor has run, so the action carries
    /// the clicked period in that property.
    /// </summary>
    private void UpdateTimePeriod(TimePeriod value)
    {
        Dispatcher.Dispatch(new LoadChartDataRequestAction(TimePeriod.Year) { TimePeriod = value });
    }

    /// <summary>
    /// These method-name strings must match the JSInvokable identifiers below, or the JS callbacks
    /// will fail.
    /// </summary>
    private async Task RegisterDotNetInstance()
    {
        _dotNetObjRef = DotNetObjectReference.Create(this);
        await JSRuntime.InvokeVoidAsync("ChartJsInterop.registerDotNetInstance", new
        {
            ChartId = _chartId,
            DotNetObjRef = _dotNetObjRef,
            UpdateLegendValuesMethod = "UpdateLegendValues",
            GetFormattedCurrencyMethod = "GetFormattedCurrency"
        });
    }

    #endregion

    #region JS Invokable

    /// <summary>
    /// A null value is formatted as 0.
    /// </summary>
    [JSInvokable("GetFormattedCurrency")]
    public string GetFormattedCurrency(double? value, int decimals = 2)
    {
        return value.GetValueOrDefault()
            .RoundValue(decimals, MidpointRounding.ToEven)
            .ToLocalCurrency(GetCultureInfo, decimals);
    }

    /// <summary>
    /// Realtime updates are ignored. The value is always formatted with 0 decimals, and a null
    /// percentChanged leaves the percent text null.
    /// </summary>
    [JSInvokable("UpdateLegendValues")]
    public void UpdateLegendValues(string datasetId, double? totalValue, double? percentChanged, bool isRealtime)
    {
        if (isRealtime)
            return;

        var changed = false;
        var cultureInfo = GetCultureInfo;
        var formattedValue = GetFormattedCurrency(totalValue, 0);
        // Only strictly positive changes get a "+" prefix. Zero and negative values get none.
        var formattedPercent = percentChanged.HasValue
            ? (percentChanged <= 0 ? string.Empty : "+") + percentChanged.Value.ToLocalPercentage(cultureInfo, 2)
            : null;

        // The dataset ids match the labels used as dataset Ids in UpdateChart. Any other id
        // changes nothing and causes no re-render.
        switch (datasetId)
        {
            case FirstLineLabel:
                _firstLineValue = formattedValue;
                _firstLinePercentChange = formattedPercent;
                changed = true;
                break;
            case SecondLineLabel:
                _secondLineValue = formattedValue;
                _secondLinePercentChange = formattedPercent;
                changed = true;
                break;
        }

        if (changed)
            StateHasChanged();
    }

    #endregion

    #region Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex flex-col h-full");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "flex flex-col sm:flex-row justify-between items-start px-6 pt-6");

        // In the wide legend the percent change is hidden when the All Time period is selected.
        var firstLinePercentChange = PortfolioState.Value.ChartValues.SelectedTimePeriod == TimePeriod.AllTime
            ? null
            : _firstLinePercentChange;

        // This legend row shows only from the sm breakpoint up. The row at the bottom shows only
        // below it.
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "hidden sm:flex w-full");
        builder.OpenComponent<LegendItem>(6);
        builder.AddComponentParameter(7, "Value", _firstLineValue);
        builder.AddComponentParameter(8, "PercentChange", firstLinePercentChange);
        builder.AddComponentParameter(9, "LegendItemName", FirstLineLabel);
        builder.AddComponentParameter(10, "LegendItemColor", "bg-primary-400");
        builder.CloseComponent();
        builder.OpenComponent<LegendItem>(12);
        builder.AddComponentParameter(13, "Value", _secondLineValue);
        builder.AddComponentParameter(14, "LegendItemName", SecondLineLabel);
        builder.AddComponentParameter(15, "LegendItemColor", "bg-warning-300");
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", "flex justify-end ml-auto");
        // Every button shares sequence numbers 19–27, so SetKey with the distinct period values
        // lets the diff tell the five buttons apart.
        foreach (var value in _timePeriods)
        {
            builder.OpenComponent<Button>(19);
            // The foreach variable is a fresh copy on each pass, so each lambda dispatches its own
            // period.
            builder.AddComponentParameter(20, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => UpdateTimePeriod(value)));
            builder.AddComponentParameter(21, "Size", (Size?)Size.Small);
            builder.AddComponentParameter(22, "DisplayType", (DisplayType?)DisplayType.Link);
            builder.AddAttribute(23, "ChildContent", (RenderFragment)(childBuilder =>
            {
                // The selected period renders as plain text, while the others are wrapped in a
                // grey span with a hover colour.
                if (value == PortfolioState.Value.ChartValues.SelectedTimePeriod)
                {
                    childBuilder.AddContent(24, GetChartTimePeriodDisplayName(value));
                    return;
                }

                childBuilder.OpenElement(25, "span");
                childBuilder.AddAttribute(26, "class", "text-gray-600 hover:text-primary-400");
                childBuilder.AddContent(27, GetChartTimePeriodDisplayName(value));
                childBuilder.CloseElement();
            }));
            builder.SetKey(value);
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenElement(29, "div");
        builder.AddAttribute(30, "class", "mt-0 sm:mt-8 flex h-full min-w-0 overflow-x-hidden overflow-y-auto relative");
        // The Id ties this element to the chart that the interop calls update.
        builder.OpenComponent<LineChart>(31);
        builder.AddComponentParameter(32, "Id", _chartId);
        builder.AddComponentParameter(33, "DisplayScales", false);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "class", "sm:hidden grid w-full mt-5");
        builder.OpenComponent<LegendItem>(37);
        builder.AddComponentParameter(38, "Value", _firstLineValue);
        builder.AddComponentParameter(39, "PercentChange", _firstLinePercentChange);
        builder.AddComponentParameter(40, "Class", "border-t");
        builder.AddComponentParameter(41, "LegendItemName", FirstLineLabel);
        builder.AddComponentParameter(42, "LegendItemColor", "bg-primary-400");
        builder.CloseComponent();
        builder.OpenComponent<LegendItem>(44);
        builder.AddComponentParameter(45, "Value", _secondLineValue);
        builder.AddComponentParameter(46, "Class", "border-t");
        builder.AddComponentParameter(47, "LegendItemName", SecondLineLabel);
        builder.AddComponentParameter(48, "LegendItemColor", "bg-warning-300");
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    #endregion
}

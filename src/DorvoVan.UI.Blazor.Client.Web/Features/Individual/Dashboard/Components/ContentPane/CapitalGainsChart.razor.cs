/*
 * Draws a capital-gains line chart for the selected report through a JavaScript chart interop
 * layer, with legend values and a time-span picker in a Blazor component. After the first render
 * it registers a .NET object reference with the script under a unique chart id, then sends chart
 * options and data. The script calls back into the two JSInvokable methods to format currency and
 * to report legend totals, which are stored in `_chartLabels` and re-rendered. Changing the report
 * id or the time span pushes new options, and disposal asks the script to clean up the chart
 * before releasing the reference.
 */
using System.Globalization;
using System.Text.Json;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using static DorvoVan.UI.Blazor.Components.Common.Charts.ChartEnums;
using DorvoVan.UI.Blazor.Components.Common.Charts.LegendItem;
using DorvoVan.UI.Blazor.Components.Common.Charts.LineChart;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Charts.DataSets;
using DorvoVan.UI.Common.Constants;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Models;
using DorvoVan.UI.State.Features.Individual.CountryStrategy.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane;

public class CapitalGainsChart : StatefulComponent
{
    /// <summary>
    /// Created in RegisterDotNetInstance and handed to the script so it can call the JSInvokable
    /// methods; released in DisposeAsyncCore.
    /// </summary>
    private DotNetObjectReference<CapitalGainsChart>? _dotNetObjRef;
    /// <summary>
    /// Set only after the instance is registered with the script, so SetParametersAsync never
    /// pushes chart updates before the script knows this chart.
    /// </summary>
    private bool _initialized;
    private FormModel _formModel = new()
    {
        SelectedTimeSpan = ChartTimeSpan.Year,
    };
    private EditContext _editContext = default!;
    /// <summary>
    /// A fresh GUID per component instance, used to address this chart in every interop call and
    /// passed to the LineChart as its Id.
    /// </summary>
    private string _chartId = Guid.NewGuid().ToString();
    /// <summary>
    /// Keyed by dataset id as the script reports it; "capitalGains" stays null until the first
    /// legend callback arrives.
    /// </summary>
    private Dictionary<string, string?> _chartLabels = new()
    {
        { "capitalGains", null },
    };

    [Inject] public required IJSRuntime JSRuntime { get; set; } = default!;
    [Inject] public required IState<IndividualState> IndividualState { get; set; } = default!;
    [Inject] public required ICountryStrategy CountryStrategy { get; set; } = default!;
    [Inject] public required IStateLoader<SettingsState> SettingsState { get; set; } = default!;

    [Parameter] public required ReportData SelectedReport { get; set; } = default!;

    /// <summary>
    /// Resolved again on every access from the country in the settings state, so the label follows
    /// a country change.
    /// </summary>
    private ICountryProvider CountryProvider => CountryStrategy.Resolve(SettingsState.Value.Country);

    private string? CapitalGainsLabel => CountryProvider.ChartCapitalGainsLabel;
    
    /// <summary>
    /// Unlocked only when the report needs no purchase and its overview values have finished
    /// loading; in any other case the income total is shown through the tease formatter.
    /// </summary>
    private bool SelectedReportUnlocked => SelectedReport is { RequiresPurchase: false, OverviewValues.LoadingValue: LoadingValue.Loaded };

    private string? ReportIncomeTotalValue => SelectedReportUnlocked
        ? SelectedReport.IncomeTotal?.ToLocalCurrency(GetCultureInfo)
        : SelectedReport.IncomeTotal?.ToTeaseLocalCurrency(GetCultureInfo);

    /// <summary>
    /// Holds a single option, Year with display number 1, under key 4; the sorted dictionary orders
    /// entries by key before copying into a plain dictionary.
    /// </summary>
    private Dictionary<int, SelectOptionValue<ChartTimeSpan, SelectOptionData>> ChartTimeSpanOptions(ChartTimeSpanDisplayMode mode)
    {
        return new SortedDictionary<int, SelectOptionValue<ChartTimeSpan, SelectOptionData>>
        {
            { 4, new SelectOptionValue<ChartTimeSpan, SelectOptionData>
                {
                    DisplayValue = GetChartTimeSpanDisplayName(mode, ChartTimeSpan.Year, 1),
                    Value = ChartTimeSpan.Year,
                }
            }
        }.ToDictionary(o => o.Key, o => o.Value);
    }

    /// <summary>
    /// Examples: Short with Year and 1 gives "1Y"; Long with ThreeMonth and 3 gives "3 Months",
    /// since the plural "s" is added only when value is above 1. Unknown combinations give an empty
    /// string.
    /// </summary>
    private string GetChartTimeSpanDisplayName(ChartTimeSpanDisplayMode mode, ChartTimeSpan type, int value)
    {
        return mode switch
        {
            ChartTimeSpanDisplayMode.Short when type is ChartTimeSpan.Month or ChartTimeSpan.ThreeMonth or ChartTimeSpan.SixMonth => $"{value}M",
            ChartTimeSpanDisplayMode.Short when type is ChartTimeSpan.Year => $"{value}Y",
            ChartTimeSpanDisplayMode.Long when type is ChartTimeSpan.Month or ChartTimeSpan.ThreeMonth or ChartTimeSpan.SixMonth => $"{value} Month{(value > 1 ? "s" : string.Empty)}",
            ChartTimeSpanDisplayMode.Long when type is ChartTimeSpan.Year => $"{value} Year{(value > 1 ? "s" : string.Empty)}",
            _ => string.Empty,
        };
    }

    /// <summary>
    /// Tells the script which time unit to use on the axis: weeks for one- and three-month spans,
    /// months for longer spans and anything unmatched.
    /// </summary>
    private string GetChartTimeSpanTimeUnit(ChartTimeSpan value)
    {
        return value switch
        {
            ChartTimeSpan.Year => "month",
            ChartTimeSpan.SixMonth => "month",
            ChartTimeSpan.ThreeMonth => "week",
            ChartTimeSpan.Month => "week",
            _ => "month",
        };
    }

    protected override void OnInitialized()
    {
        // The initializer sets CapitalGainsChartInstance before SelectedTimeSpan, so the setter
        // has an instance to call. The last option is Year, equal to the backing field's default,
        // so the setter returns early and no chart update fires before the first render.
        _formModel = new FormModel
        {
            CapitalGainsChartInstance = this,
            SelectedTimeSpan = ChartTimeSpanOptions(ChartTimeSpanDisplayMode.Long).Last().Value.Value
        };
        _editContext = new EditContext(_formModel);
        base.OnInitialized();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Registration must finish before the flag is set and before UpdateChart, because the
            // script needs the reference and callback names to exist for this chart id.
            await RegisterDotNetInstance();
            _initialized = true;
        }

        await base.OnAfterRenderAsync(firstRender);

        if (firstRender)
        {
            await UpdateChart();
        }
    }

    public override async Task SetParametersAsync(ParameterView parameters)
    {
        // The new report is read from the incoming parameters before the base call assigns it, so
        // the id comparison still sees the old SelectedReport.
        bool shouldUpdateChart = false;
        
        if (_initialized && 
            parameters.TryGetValue<ReportData>(nameof(SelectedReport), out var newReport))
        {
            shouldUpdateChart = newReport.Id != SelectedReport.Id;
        }
        
        await base.SetParametersAsync(parameters);
        
        if (shouldUpdateChart)
        {
            // Runs after the base call, so UpdateChart sends the new report's data.
            await UpdateChart();
        }
    }

    protected override async ValueTask DisposeAsyncCore(bool disposing)
    {
        try
        {
            // A script error during cleanup is logged rather than thrown, and the finally block
            // still releases the object reference.
            await JSRuntime.InvokeVoidAsync("ChartJsInterop.cleanup", _chartId);
        }
        catch (JSException e)
        {
            Logger.LogError(e, "Capital Gains Chart Javascript Error");
        }
        finally
        {
            _dotNetObjRef?.Dispose();
        }

        await base.DisposeAsyncCore(disposing);
    }

    private async Task UpdateTimeSpan(ChartTimeSpan value)
    {
        // Goes through the FormModel setter, which ignores an unchanged value and otherwise calls
        // back into this method; on that second pass the value already matches, so the setter
        // returns early.
        _formModel.SelectedTimeSpan = value;
        await UpdateChart();
    }
    
    [JSInvokable("CapitalGainsChartFormatValue")]
    public string GetFormattedCurrency(double? value, int decimals = 2)
    {
        return (value ?? 0.0).RoundValue(decimals)
            .ToLocalCurrency(GetCultureInfo, decimals);
    }

    [JSInvokable("CapitalGainsChartLegendUpdate")]
    public void UpdateLegendValues(string datasetId, double? totalValue, double? percentChanged, bool isRealtime)
    {
        // The dictionary indexer adds an entry for a dataset id not seen before. Totals are
        // formatted with 0 decimals, and the re-render shows them in both legend layouts.
        _chartLabels[datasetId] = GetFormattedCurrency(totalValue, 0);
        StateHasChanged();
    }

    private async Task RegisterDotNetInstance()
    {
        _dotNetObjRef = DotNetObjectReference.Create(this);
        await JSRuntime.InvokeVoidAsync("ChartJsInterop.registerDotNetInstance", new
        {
            chartId = _chartId,
            root = _dotNetObjRef,
            legendUpdateCallback = "CapitalGainsChartLegendUpdate",
            formatCurrencyCallback = "CapitalGainsChartFormatValue"
        });
    }

    private async Task UpdateChart()
    {
        // The null-forgiving operator passes the country label as the only label. The dataset is
        // the report's chart values as they stand at call time.
        await JSRuntime.InvokeVoidAsync("ChartJsInterop.updateChartOptions", new
        {
            chartId = _chartId,
            timeUnit = GetChartTimeSpanTimeUnit(_formModel.SelectedTimeSpan),
            labels = new List<string> { CapitalGainsLabel! },
            dataset = SelectedReport.ChartValues.Data
        });
    }
    
    /// <summary>
    /// Builds a new culture on every access from the culture name in the individual state, with
    /// currency and percent decimal digits forced to 0.
    /// </summary>
    private CultureInfo GetCultureInfo => new(IndividualState.Value.CultureInfo.Name)
    {
        NumberFormat =
        {
            CurrencyDecimalDigits = 0,
            PercentDecimalDigits = 0,
        },
    };

    /// <summary>
    /// Renders two legend layouts. Legends and time-span buttons sit above the chart from the sm
    /// breakpoint up, and a bordered copy of the legends sits below the chart on smaller screens.
    /// Sequence numbers are fixed literals, so the diff stays stable across renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex flex-col h-full");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "flex flex-col sm:flex-row justify-between items-start");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "hidden sm:flex w-full");
        builder.OpenComponent<LegendItem>(6);
        builder.AddComponentParameter(7, "Value", _chartLabels["capitalGains"]);
        builder.AddComponentParameter(8, "LegendItemName", CapitalGainsLabel);
        builder.AddComponentParameter(9, "LegendItemColor", "bg-primary-400");
        builder.CloseComponent();
        builder.OpenComponent<LegendItem>(11);
        builder.AddComponentParameter(12, "Value", ReportIncomeTotalValue);
        builder.AddComponentParameter(13, "LegendItemName", "Total Income");
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "hidden sm:flex justify-start md:justify-end ml-auto mt-1 md:mt-0");
        // One ghost button per option, currently just "1Y"; each click passes its option's time
        // span to UpdateTimeSpan.
        foreach (var (_, option) in ChartTimeSpanOptions(ChartTimeSpanDisplayMode.Short))
        {
            builder.OpenComponent<Button>(17);
            builder.AddComponentParameter(18, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => UpdateTimeSpan(option.Value)));
            builder.AddComponentParameter(19, "Size", Size.Small);
            builder.AddComponentParameter(20, "DisplayType", DisplayType.Ghost);
            builder.AddAttribute(21, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(22, option.DisplayValue)));
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "mt-4 sm:mt-8 flex h-full min-w-0 overflow-x-hidden overflow-y-auto relative px-2 sm:px-0");
        builder.OpenComponent<LineChart>(26);
        builder.AddComponentParameter(27, "Id", _chartId);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(29, "div");
        builder.AddAttribute(30, "class", "sm:hidden mt-5");
        builder.OpenComponent<LegendItem>(31);
        builder.AddComponentParameter(32, "Value", _chartLabels["capitalGains"]);
        builder.AddComponentParameter(33, "Class", "border-t");
        builder.AddComponentParameter(34, "LegendItemName", CapitalGainsLabel);
        builder.AddComponentParameter(35, "LegendItemColor", "bg-primary-400");
        builder.CloseComponent();
        builder.OpenComponent<LegendItem>(37);
        builder.AddComponentParameter(38, "Value", ReportIncomeTotalValue);
        builder.AddComponentParameter(39, "Class", "border-t");
        builder.AddComponentParameter(40, "LegendItemName", "Total Income");
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Used as the EditContext model; it reports time-span changes back to its owning chart through
    /// the setter.
    /// </summary>
    internal class FormModel
    {
        internal CapitalGainsChart CapitalGainsChartInstance { get; init; } = default!;

        private ChartTimeSpan _selectedTimeSpan = ChartTimeSpan.Year;

        public ChartTimeSpan SelectedTimeSpan
        {
            get => _selectedTimeSpan;
            set
            {
                // The equality check stops repeated updates and ends the round trip with
                // UpdateTimeSpan, which assigns the same value again.
                if (_selectedTimeSpan == value) return;
                _selectedTimeSpan = value;
                CapitalGainsChartInstance.UpdateTimeSpan(value);
            }
        }
    }
}

/*
 * Renders a date-range picker inside an EditForm, with time input turned off, dates formatted by
 * the culture in IndividualState, and selectable dates bounded by ReportRange. On initialization
 * it reads the window size once and, on screens narrower than 768 pixels, sets a class that places
 * the calendar just below the input, aligned to its left edge. Otherwise null is passed and the
 * picker keeps its own placement. No selection is kept here: DateRange comes in from the parent
 * and changes go out through ValueChanged.
 */
using System;
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Models;
using DorvoVan.UI.Blazor.Components.Services.Window;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.Threading.Tasks;
using DorvoVan.UI.Common.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary.Details.Filters;

public class DateTimeFilter : StatefulComponent
{
    [Inject]
    public required IStateLoader<IndividualState> IndividualState { get; set; }

    [Inject]
    public required IWindowService WindowService { get; set; }

    private FormModel _formModel { get; set; } = new FormModel();

    /// <summary>
    /// Read from the loaded individual state on every render, so a culture change shows up on the
    /// next render.
    /// </summary>
    private System.Globalization.DateTimeFormatInfo DateTimeFormatInfo => IndividualState.Value.CultureInfo.DateTimeFormat;

    /// <summary>
    /// A tuple to specify the minimum supported and maximum supported dates of the report
    /// </summary>
    [Parameter]
    public (DateTimeOffset Min, DateTimeOffset Max) ReportRange { get; set; }

    [Parameter]
    public required DateRange DateRange { get; set; }

    [Parameter]
    public EventCallback<DateRange> ValueChanged { get; set; }

    [Parameter]
    public string? TopOffsetClass { get; set; } = default!;

    private string? _calendarPositionClass;

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        // Measured only during initialization, so resizing the window later does not move the
        // calendar.
        WindowMeasurements? measurements = await WindowService.GetWindowMeasurements(useCache: true);

        // A null measurement makes the lifted comparison false, which leaves the class null.
        if (measurements?.Width < 768)
        {
            _calendarPositionClass = "absolute left-0 top-full mt-1.5";
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(0);
        builder.AddComponentParameter(1, nameof(EditForm.Model), _formModel);
        builder.AddAttribute(2, nameof(EditForm.ChildContent), (RenderFragment<EditContext>)(context => formBuilder =>
        {
            formBuilder.OpenComponent<DateTimeInput<DateRange>>(3);
            formBuilder.AddComponentParameter(4, "Value", DateRange);
            formBuilder.AddComponentParameter(5, "ValueExpression", (Expression<Func<DateRange>>)(() => DateRange));
            formBuilder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<DateRange>(this, ValueChanged));
            formBuilder.AddComponentParameter(7, "IsRange", true);
            formBuilder.AddComponentParameter(8, "Placeholder", "Select a date range");
            formBuilder.AddComponentParameter(9, "DateTimeFormatInfo", DateTimeFormatInfo);
            formBuilder.AddComponentParameter(10, "EnableTimeInput", false);
            formBuilder.AddComponentParameter(11, "Label", string.Empty);
            formBuilder.AddComponentParameter(12, "CalendarPositionClass", _calendarPositionClass);
            formBuilder.AddComponentParameter(13, "TopOffsetClass", TopOffsetClass);
            // The lower bound is moved back one day while the upper bound is passed unchanged; a
            // report starting on the 10th allows dates from the 9th.
            formBuilder.AddComponentParameter(14, "MinDate", ReportRange.Min.AddDays(-1));
            formBuilder.AddComponentParameter(15, "MaxDate", ReportRange.Max);
            formBuilder.AddComponentParameter(16, "Required", false);
            formBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Empty model that only satisfies EditForm; the range itself travels through parameters.
    /// </summary>
    public class FormModel;
}

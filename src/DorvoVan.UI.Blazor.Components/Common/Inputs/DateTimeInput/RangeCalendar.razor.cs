/*
 * Shows a date range as one or two month calendars side by side, with the render tree built in
 * code. OnInitialized picks the month each calendar opens on. OnParametersSet turns the
 * SelectedRange tuple into the list that both calendars highlight. The two month-changed handlers
 * keep the right calendar exactly one month after the left. Date clicks go straight to
 * OnDateSelected, so the parent owns the range and sends it back in through SelectedRange.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DorvoVan.UI.Common.Extensions;

namespace DorvoVan.UI.Blazor.Components.Common.Inputs.DateTimeInput;

public class RangeCalendar : ComponentBase
{
    [Parameter]
    public (DateTimeOffset? start, DateTimeOffset? end) SelectedRange { get; set; }

    [Parameter]
    public DateTimeOffset MinDate { get; set; }

    [Parameter]
    public DateTimeOffset MaxDate { get; set; }

    [Parameter]
    public EventCallback<DateTimeOffset> OnDateSelected { get; set; }

    [Parameter]
    public bool UseSingleCalendar { get; set; } = false;

    /// <summary>
    /// These are the months shown by the left and right calendars. With two calendars, the right
    /// one is kept one month after the left.
    /// </summary>
    private DateTimeOffset _leftCalendarVisibleDate;
    private DateTimeOffset _rightCalendarVisibleDate;

    private void LeftCalendarMonthChanged(DateTimeOffset date)
    {
        // Moving the left calendar drags the right one with it. For example, moving the left to
        // May puts the right at June.
        _leftCalendarVisibleDate = date;
        // Keep the same day so AddMonths doesnt skip a month if the current day is the 30th or 31st
        _rightCalendarVisibleDate = new DateTimeOffset(date.Year, date.Month, _rightCalendarVisibleDate.Day, _rightCalendarVisibleDate.Hour, 
            _rightCalendarVisibleDate.Minute, _rightCalendarVisibleDate.Second, _rightCalendarVisibleDate.Offset).AddMonths(1);
    }

    private void RightCalendarMonthChanged(DateTimeOffset date)
    {
        // This mirrors the left handler: the left calendar is set one month before the new right
        // month.
        _rightCalendarVisibleDate = date;
        // Keep the same day so AddMonths doesnt skip a month if the current day is the 30th or 31st
        _leftCalendarVisibleDate = new DateTimeOffset(date.Year, date.Month, _leftCalendarVisibleDate.Day, _leftCalendarVisibleDate.Hour, 
            _leftCalendarVisibleDate.Minute, _leftCalendarVisibleDate.Second, _leftCalendarVisibleDate.Offset).AddMonths(-1);
    }

    protected override void OnInitialized()
    {
        // The left calendar opens on the first day of the start's month, or of the current month
        // when no start is set.
        _leftCalendarVisibleDate = SelectedRange.start is null ? DateTimeOffset.Now.FirstOfTheMonth() : SelectedRange.start.Value.FirstOfTheMonth();

        // The right calendar shows the end month only when that month differs from the start
        // month; otherwise it shows the month after the left. For example, a start of 10 March and
        // an end of 20 March gives March and April. An end with no start still opens on the end
        // month, because MonthsAreEqual returns false when either date is null.
        _rightCalendarVisibleDate = SelectedRange.end is not null && !MonthsAreEqual(SelectedRange.start, SelectedRange.end) ? SelectedRange.end.Value.FirstOfTheMonth() : 
            _leftCalendarVisibleDate.AddMonths(1);
        
        base.OnInitialized();
    }

    /// <summary>
    /// This list is rebuilt from SelectedRange on every parameter set, and the same instance is
    /// passed to both calendars.
    /// </summary>
    private List<DateTimeOffset> _selectedDates = new List<DateTimeOffset>();

    protected override void OnParametersSet()
    {
        // clear dates no matter what because this component doesn't store it internally anymore.
        _selectedDates = new List<DateTimeOffset>();

        // The start is added before the end, so the list holds zero, one or two dates in that
        // order.
        if (SelectedRange.start is not null)
        {
            _selectedDates.Add(SelectedRange.start.Value);
        }

        if (SelectedRange.end is not null)
        {
            _selectedDates.Add(SelectedRange.end.Value);
        }

        base.OnParametersSet();
    }

    /// <summary>
    /// Only the year and month are compared, and the result is false whenever either date is null.
    /// </summary>
    private static bool MonthsAreEqual(DateTimeOffset? dateOne, DateTimeOffset? dateTwo)
    {
        if (dateOne is not null && dateTwo is not null)
        {
            if (dateOne.Value.Year == dateTwo.Value.Year && dateOne.Value.Month == dateTwo.Value.Month)
                return true;
        }

        return false;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex");

        builder.OpenComponent<Common.Calendar.Calendar>(2);
        builder.AddComponentParameter(3, "Class", "py-4 px-6");
        builder.AddComponentParameter(4, "VisibleDate", (DateTimeOffset?)_leftCalendarVisibleDate);
        builder.AddComponentParameter(5, "VisibleDateChanged", EventCallback.Factory.Create<DateTimeOffset>(this, LeftCalendarMonthChanged));
        // With two calendars, the left one hides its forward button and the right one hides its
        // back button. Months are then changed only from the outer edges, which keeps the pair
        // adjacent.
        builder.AddComponentParameter(6, "HideIncrementMonthButton", !UseSingleCalendar);
        builder.AddComponentParameter(7, "SelectedDates", _selectedDates);
        builder.AddComponentParameter(8, "OnDateSelected", EventCallback.Factory.Create<DateTimeOffset>(this, OnDateSelected));
        builder.AddComponentParameter(9, "MinDate", MinDate);
        builder.AddComponentParameter(10, "MaxDate", MaxDate);
        // Each calendar gets a limit of two days, matching one start and one end.
        builder.AddComponentParameter(11, "SelectableDaysLimit", 2);
        builder.CloseComponent();

        // The second calendar has its own fixed sequence numbers, so Blazor's diff can tell when
        // it is added or removed.
        if (!UseSingleCalendar)
        {
            builder.OpenComponent<Common.Calendar.Calendar>(12);
            builder.AddComponentParameter(13, "Class", "py-4 px-6");
            builder.AddComponentParameter(14, "VisibleDate", (DateTimeOffset?)_rightCalendarVisibleDate);
            builder.AddComponentParameter(15, "VisibleDateChanged", EventCallback.Factory.Create<DateTimeOffset>(this, RightCalendarMonthChanged));
            builder.AddComponentParameter(16, "HideDecrementMonthButton", true);
            builder.AddComponentParameter(17, "SelectedDates", _selectedDates);
            builder.AddComponentParameter(18, "OnDateSelected", EventCallback.Factory.Create<DateTimeOffset>(this, OnDateSelected));
            builder.AddComponentParameter(19, "MinDate", MinDate);
            builder.AddComponentParameter(20, "MaxDate", MaxDate);
            builder.AddComponentParameter(21, "SelectableDaysLimit", 2);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }
}

/*
 * Renders a month grid of selectable days plus a month picker, switched by a Day/Month mode flag.
 * The shown month comes from VisibleDate or, when that is unset, the current month, and changes go
 * back through VisibleDateChanged when a parent binds it. Clicks add dates to SelectedDates until
 * SelectableDaysLimit is reached, and the next click then starts a fresh selection. The clickable,
 * shaded and selected checks all read that same list to style each day.
 */
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Calendar.Enums;
using DorvoVan.UI.Common.Extensions;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Common.Calendar;

public partial class Calendar : CLComponentBase
{
    [Parameter]
    public List<DateTimeOffset> SelectedDates { get; set; } = [];

    [Parameter]
    public DateTimeOffset MinDate { get; set; } = DateTimeOffset.MinValue;

    [Parameter]
    public DateTimeOffset MaxDate { get; set; } = DateTimeOffset.MaxValue;

    [Parameter]
    public int SelectableDaysLimit { get; set; } = 1;

    [Parameter]
    public DateTimeOffset? VisibleDate { get; set; }

    /// <summary>
    /// When VisibleDateChanged is bound, the setter only raises it, without awaiting, and leaves
    /// VisibleDate unchanged. Navigation therefore shows only once the parent passes the new value
    /// back.
    /// </summary>
    private DateTimeOffset _visibleDate
    {
        get => VisibleDate ?? DateTimeOffset.Now.FirstOfTheMonth();
        set
        {
            if (VisibleDateChanged.HasDelegate)
            {
                VisibleDateChanged.InvokeAsync(value);
            }
            else
            {
                VisibleDate = value;
            }
        }
    }

    private List<DateTimeOffset> _selectedDates
    {
        get => SelectedDates;
        set => SelectedDates = value;
    }

    [Parameter]
    public EventCallback<DateTimeOffset> VisibleDateChanged { get; set; }

    [Parameter]
    public bool AllowMonthPick { get; set; } = true;

    [Parameter]
    public EventCallback<DateTimeOffset> OnDateSelected { get; set; }

    [Parameter]
    public bool HideIncrementMonthButton { get; set; } = false;

    [Parameter]
    public bool HideDecrementMonthButton { get; set; } = false;

    private int _visibleYear = DateTime.Now.Year;
    private int DaysInMonth => DateTime.DaysInMonth(_visibleDate.Year, _visibleDate.Month);
    /// <summary>
    /// Counts the blank cells before day one. DayOfWeek puts Sunday at 0, which matches the order
    /// of _weekdays, so a month starting on a Wednesday gets 3 blank cells.
    /// </summary>
    private int FrontPaddingCount => (int)_visibleDate.DayOfWeek;
    /// <summary>
    /// Counts the blank cells after the last day: a month ending on a Thursday (4) gets 6 - 4 = 2.
    /// </summary>
    private int EndPaddingCount => 6 - (int)_visibleDate.AddDays(DaysInMonth - 1).DayOfWeek;

    /// <summary>
    /// With no selection or a full one, the next click starts a new selection, so the date must
    /// fall strictly between MinDate and MaxDate. Partway through a selection only MaxDate applies:
    /// with a limit of 2 and one date chosen, dates before MinDate stay clickable.
    /// </summary>
    private bool DateIsClickable(DateTimeOffset date) => new List<int> { 0, SelectableDaysLimit }.Contains(_selectedDates.Count) ? date > MinDate && date < MaxDate : date < MaxDate;

    /// <summary>
    /// Only a two-date selection shades days, and only those strictly between its earliest and
    /// latest dates, so the endpoints are not shaded.
    /// </summary>
    private bool DateIsShaded(DateTimeOffset date) =>
        _selectedDates.Count == 2 && date > _selectedDates.Min() && date < _selectedDates.Max();

    private bool DateIsSelected(DateTimeOffset date) => _selectedDates.Any(d =>
        d.Year == date.Year && d.Month == date.Month && d.Day == date.Day);

    private void Increment()
    {
        switch (_mode)
        {
            case CalendarMode.Day:
                _visibleDate = _visibleDate.AddMonths(1);
                break;
            case CalendarMode.Month:
                _visibleYear += 1;
                break;
        }
    }

    private void Decrement()
    {
        switch (_mode)
        {
            case CalendarMode.Day:
                _visibleDate = _visibleDate.AddMonths(-1);
                break;
            case CalendarMode.Month:
                _visibleYear -= 1;
                break;
        }
    }

    /// <summary>
    /// With a limit of 2, clicking A, B and then C gives [A], then [A, B], then [C]. Add changes
    /// the list held in SelectedDates in place.
    /// </summary>
    private void OnClickDay(DateTimeOffset date)
    {
        if (_selectedDates.Count != SelectableDaysLimit)
        {
            _selectedDates.Add(date);
        }
        else
        {
            _selectedDates = [date];
        }

        OnDateSelected.InvokeAsync(date);
    }

    private readonly DayOfWeek[] _weekdays =
    [
        DayOfWeek.Sunday,
        DayOfWeek.Monday,
        DayOfWeek.Tuesday,
        DayOfWeek.Wednesday,
        DayOfWeek.Thursday,
        DayOfWeek.Friday,
        DayOfWeek.Saturday
    ];

    private CalendarMode _mode = CalendarMode.Day;

    private void HandleModeClicked()
    {
        if (_mode == CalendarMode.Day)
        {
            _visibleYear = _visibleDate.Year;
            _mode = CalendarMode.Month;
        }
    }

    private void HandleMonthClicked(int month)
    {
        var newDate = new DateTimeOffset(_visibleYear, month, _visibleDate.Day, _visibleDate.Hour, _visibleDate.Minute,
            _visibleDate.Second, _visibleDate.Offset);
        _visibleDate = newDate;
        _mode = CalendarMode.Day;
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        if (VisibleDate is null && _selectedDates.Count > 0)
            _visibleDate = _selectedDates.First().FirstOfTheMonth();
    }
}

/*
 * Renders a scrolling list of months for picking dates, and grows the list in twelve-month loads
 * as the user nears either end. The nested Calendar class holds the shown months newest first.
 * Because of flex-col-reverse, the newest month and the future-side observer sit at the bottom,
 * and the past-side observer sits at the top. When an observer fires, the matching handler extends
 * Calendar, re-renders and scrolls through JS interop to the month that was at the edge.
 * SetParametersAsync detects newly selected dates and jumps to them, extending the list first when
 * needed.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;

namespace DorvoVan.UI.Blazor.Components.Common.Inputs.DateTimeInput;

public class ScrollingCalendar : ComponentBase
{        
    [Inject]
    public required IJSRuntimeService JsRuntime { get; set; }

    [Parameter]
    public List<DateTimeOffset> SelectedDates { get; set; } = new();

    [Parameter]
    public DateTimeOffset MinDate { get; set; } = DateTimeOffset.MinValue;

    [Parameter]
    public DateTimeOffset MaxDate { get; set; } = DateTimeOffset.MaxValue;

    [Parameter]
    public int SelectableDaysLimit { get; set; } = 1;

    [Parameter]
    public EventCallback<DateTimeOffset> OnDateSelected { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    /// <summary>
    /// This is an alias for the SelectedDates parameter. Clicks add to the parent's list in place,
    /// while a reset replaces the parameter's list inside this component only.
    /// </summary>
    private List<DateTimeOffset> _selectedDates { get => SelectedDates; set => SelectedDates = value; }

    /// <summary>
    /// Sets how many months each scroll load adds; the Calendar constructor also starts with twelve
    /// months.
    /// </summary>
    private const int _visibleMonthsPerLoad = 12;

    private DayOfWeek[] _weekdays = new[]
    { 
        DayOfWeek.Sunday, 
        DayOfWeek.Monday, 
        DayOfWeek.Tuesday, 
        DayOfWeek.Wednesday, 
        DayOfWeek.Thursday, 
        DayOfWeek.Friday, 
        DayOfWeek.Saturday 
    };

    /// <summary>
    /// Days strictly between exactly two selected dates are shaded; with any other count, no day is
    /// shaded.
    /// </summary>
    private bool DateIsShaded(DateTimeOffset date)
    {
        return _selectedDates.Count == 2 && date > _selectedDates.Min() && date < _selectedDates.Max();
    }

    /// <summary>
    /// Dates are matched by year, month and day only, so the time and offset are ignored.
    /// </summary>
    private bool DateIsSelected(DateTimeOffset date)
    {
        return _selectedDates.Any(d => d.Year == date.Year && d.Month == date.Month && d.Day == date.Day);
    }

    /// <summary>
    /// Both bounds are exclusive, so a date equal to MinDate or MaxDate, time included, is rendered
    /// as disabled.
    /// </summary>
    private bool DateIsClickable(DateTimeOffset date)
    {
        return date > MinDate && date < MaxDate;
    }

    /// <summary>
    /// Clicks are added until SelectableDaysLimit is reached, and the next click starts a new
    /// selection. With a limit of two, clicking c after a and b leaves only c.
    /// </summary>
    private void UpdateSelectedDates(DateTimeOffset date)
    {
        if (_selectedDates.Count != SelectableDaysLimit)
        {
            _selectedDates.Add(date);
        }
        else
        {
            // start a new selection once the limit has been reached
            _selectedDates = new List<DateTimeOffset> { date };
        }
        
        // The callback is started here but not awaited.
        OnDateSelected.InvokeAsync(date);
    }
    
    private async Task ScrollToElement(DateTimeOffset date)
    {
        if (Disabled) return;

        // The selector targets the month block whose data-date comes from IdForDate, the same
        // value BuildRenderTree writes.
        await JsRuntime.InvokeVoidAsync("elementRef.scrollToElementBySelector", $"[data-date=\"{IdForDate(date)}\"]");
    }
    
    private Guid _id;
    private Calendar _calendar;
    /// <summary>
    /// Holds a date to scroll to after the next render, for when its month is not in the DOM yet.
    /// </summary>
    private DateTimeOffset? _jumpDate;
    /// <summary>
    /// Stays true until the first render completes. SetParametersAsync checks it so it never
    /// touches _calendar on the first call, because _calendar is only created in
    /// OnInitializedAsync.
    /// </summary>
    private bool _firstRender = true;

    private async Task JumpToDate(DateTimeOffset date)
    {
        // A month that is already listed is scrolled to at once. Otherwise the list is extended,
        // the date is parked in _jumpDate, and OnAfterRenderAsync scrolls once the month is
        // rendered.
        if (_calendar.ContainsDate(date))
        {
            await ScrollToElement(date);
        }
        else
        {
            _calendar.ExtendCalendarToDate(date);
            _jumpDate = date;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Gives one id per month, for example the guid followed by "-03-2024", shared by every day in
    /// that month. The per-instance guid keeps several calendars on one page from matching each
    /// other's selectors.
    /// </summary>
    private string IdForDate(DateTimeOffset date) => $"{_id}-{date:MM-yyyy}";

    [JSInvokable]
    public async Task HandleBottomSpacerReached()
    {
        var scrollToDate = _calendar.LatestDate;
        // Counts the months left before MaxDate. With the default MaxValue this number is huge, so
        // the load below is capped at twelve.
        var monthsExtended = Calendar.GetMonthsBetweenDates(MaxDate, scrollToDate);

        // A result of zero means MaxDate lies within less than a full month of the newest month,
        // so no more months are added.
        if (monthsExtended <= 0) return;

        _calendar.ExtendIntoTheFuture(Math.Min(monthsExtended, _visibleMonthsPerLoad));
        StateHasChanged();
        // Scrolls to the month that was at the edge before the list was extended.
        await ScrollToElement(scrollToDate);
    }
    
    [JSInvokable]
    public async Task HandleTopSpacerReached()
    {
        var scrollToDate = _calendar.EarliestDate;
        // Past loads are not limited by MinDate and always add twelve months.
        _calendar.ExtendIntoThePast(_visibleMonthsPerLoad);
        StateHasChanged();
        await ScrollToElement(scrollToDate);
    }

    protected override async Task OnInitializedAsync()
    {
        _id = Guid.NewGuid();

        await base.OnInitializedAsync();
        // The list starts on the month of the earliest selected date, or the current month, with
        // the eleven months before it.
        _calendar = new Calendar(SelectedDates.Any() ? SelectedDates.Order().First() : DateTimeOffset.Now);
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);

        if (firstRender)
        {
            _firstRender = false;
        }

        // Finishes a jump that had to wait for newly added months to render.
        if (_jumpDate is not null)
        {
            await ScrollToElement(_jumpDate.Value);
            _jumpDate = null;
        }
    }

    public override async Task SetParametersAsync(ParameterView parameters)
    {
        DateTimeOffset? newestDate = null;

        // This runs before base.SetParametersAsync, so _selectedDates still holds the old list.
        // Any incoming date missing from it counts as new, and the last such date is the one
        // jumped to.
        if (parameters.TryGetValue<List<DateTimeOffset>>(nameof(SelectedDates), out var selectedDates))
        {
            foreach (var newDate in selectedDates.Where(newDate => !_selectedDates.Contains(newDate)))
            {
                newestDate = newDate;
            }
        }

        if (parameters.TryGetValue<bool>("Disabled", out var disabled))
        {
            // Only a change from enabled to disabled after the first render collapses the list,
            // leaving just the month of the latest date in the current list.
            if (_firstRender == false && disabled == true && disabled != Disabled)
            {
                _calendar.Clear(SelectedDates.Any() ? SelectedDates.Order().Last() : DateTimeOffset.Now);
            }
        }
        
        await base.SetParametersAsync(parameters);

        // The jump runs only after the new parameters are applied, so JumpToDate sees the updated
        // list and Disabled value.
        if (_firstRender == false && newestDate is not null)
        {
            await JumpToDate(newestDate.Value);
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Common.IntersectionObserver.IntersectionObserverRoot>(0);
        builder.AddComponentParameter(1, "Class", "bg-white rounded flex flex-col-reverse max-h-80 overflow-y-scroll overscroll-contain snap-y");
        builder.AddComponentParameter(2, "RootMargin", "100px 0px 100px 0px");
        builder.AddComponentParameter(3, "tabindex", "-1");
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<Common.IntersectionObserver.IntersectionObserver>(5);
            // This observer is rendered first, so flex-col-reverse places it at the bottom beside
            // the newest month, and it loads future months.
            content.AddComponentParameter(6, "OnElementBecomesVisible", EventCallback.Factory.Create(this, new Func<Task>(HandleBottomSpacerReached)));
            content.CloseComponent();

            // VisibleDates runs from newest to oldest; the reversed column shows the oldest month
            // at the top.
            foreach (var month in _calendar.VisibleDates)
            {
                content.OpenElement(7, "div");
                content.AddAttribute(8, "data-date", IdForDate(month));
                content.AddAttribute(9, "class", "grid grid-cols-7 gap-y-2 select-none shrink-0 px-4 py-2 snap-center");
                // Keying each block by its month keeps existing blocks when months are inserted at
                // either end.
                content.SetKey(month);

                content.OpenElement(10, "div");
                content.AddAttribute(11, "class", "col-span-7 px-2");
                content.AddContent(12, month.ToString("MMMM yyyy"));
                content.CloseElement();

                foreach (var weekday in _weekdays)
                {
                    content.OpenElement(13, "div");
                    content.AddAttribute(14, "class", "flex items-center w-8 h-8");
                    content.SetKey(weekday);
                    content.OpenElement(15, "div");
                    content.AddAttribute(16, "class", "m-auto text-gray-700 font-medium text-base");
                    content.AddContent(17, weekday.ToString()[0]);
                    content.CloseElement();
                    content.CloseElement();
                }

                // The number of leading blanks equals the first day's DayOfWeek, with Sunday as
                // zero. For example, a month starting on a Wednesday gets three.
                for (var blank = (int)month.DayOfWeek; blank > 0; blank--)
                {
                    content.AddMarkupContent(18, "<div></div>");
                }

                for (var day = 0; day < DateTime.DaysInMonth(month.Year, month.Month); day++)
                {
                    var date = month.AddDays(day);
                    content.OpenComponent<Common.Calendar.CalendarDay>(19);
                    content.AddComponentParameter(20, "Date", date);
                    content.AddComponentParameter(21, "Disabled", !DateIsClickable(date));
                    content.AddComponentParameter(22, "Shaded", DateIsShaded(date));
                    content.AddComponentParameter(23, "Selected", DateIsSelected(date));
                    content.AddComponentParameter(24, "OnDateSelected", EventCallback.Factory.Create<DateTimeOffset>(this, UpdateSelectedDates));
                    content.SetKey(date.ToString("yyyy-MM-dd"));
                    content.CloseComponent();
                }

                var daysInMonth = DateTime.DaysInMonth(month.Year, month.Month);
                // Pads the last week out to Saturday. A month ending on a Wednesday (3) gets three
                // blanks, and one ending on a Saturday gets none.
                var trailingBlanks = 6 - (int)month.AddDays(daysInMonth - 1).DayOfWeek;
                for (var blank = 0; blank < trailingBlanks; blank++)
                {
                    content.AddMarkupContent(25, "<div></div>");
                }

                content.CloseElement();
            }

            // This observer is rendered last, so it appears at the top and loads past months.
            content.OpenComponent<Common.IntersectionObserver.IntersectionObserver>(26);
            content.AddComponentParameter(27, "OnElementBecomesVisible", EventCallback.Factory.Create(this, new Func<Task>(HandleTopSpacerReached)));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Holds the shown months newest first, each stored as the first day of its month.
    /// </summary>
    private class Calendar
    {
        public List<DateTimeOffset> VisibleDates { get; private set; }

        public Calendar(DateTimeOffset initialDate)
        {
            // Index 0 is the initial month, and index 11 is eleven months earlier.
            VisibleDates = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 }
                .Select(i => initialDate.AddMonths(-i).FirstOfTheMonth())
                .ToList();
        }

        public void Clear(DateTimeOffset initialDate)
        {
            VisibleDates = new List<DateTimeOffset> { initialDate.FirstOfTheMonth() };
        }

        /// <summary>
        /// EarliestDate and LatestDate depend on the list being kept newest first.
        /// </summary>
        public DateTimeOffset EarliestDate => VisibleDates.Last();
        public DateTimeOffset LatestDate => VisibleDates.First();

        public bool ContainsDate(DateTimeOffset date)
        {
            return date.CompareDayTo(LatestDate) <= 0 && date.CompareDayTo(EarliestDate) >= 0;
        }

        public void ExtendIntoThePast(int months)
        {
            // The new months are listed before any is appended, so each is counted back from the
            // same earliest month. They land at the end, which keeps the order newest first.
            VisibleDates.AddRange(Enumerable.Range(1, months)
                .Select(i => EarliestDate.AddMonths(-i).FirstOfTheMonth())
                .ToList());
        }

        public void ExtendIntoTheFuture(int months)
        {
            // The new months are reversed so the newest comes first, and the old list is appended
            // after them, which keeps the order newest first.
            var visibleDates = Enumerable.Range(1, months)
                .Select(i => LatestDate.AddMonths(i).FirstOfTheMonth())
                .Reverse()
                .ToList();

            visibleDates.AddRange(VisibleDates);
            VisibleDates = visibleDates;
        }

        /// <summary>
        /// A date inside the current span changes nothing.
        /// </summary>
        public void ExtendCalendarToDate(DateTimeOffset date)
        {
            if (date < EarliestDate)
            {
                // For example, an earliest month of 1 January 2024 and a date of 15 October 2023
                // give 2. Adding one more month extends the list by 3: December, November and
                // October.
                var monthsToExtendBy = GetMonthsBetweenDates(EarliestDate, date);
                ExtendIntoThePast(monthsToExtendBy + 1);
            }
            else if (date > LatestDate)
            {
                var monthsToExtendBy = GetMonthsBetweenDates(LatestDate, date);
                ExtendIntoTheFuture(monthsToExtendBy + 1);
            }
        }

        /// <summary>
        /// Returns the whole months between two dates, in either order. For example, 15 March and
        /// 20 January of the same year give 3 minus 1, which is 2, then one less because 15 is
        /// before 20, so the result is 1.
        /// </summary>
        public static int GetMonthsBetweenDates(DateTimeOffset dateOne, DateTimeOffset dateTwo)
        {
            var months = ((dateOne.Year - dateTwo.Year) * 12) + dateOne.Month - dateTwo.Month;
            if (dateOne.Day < dateTwo.Day) months--;
            return Math.Abs(months);
        }
    }
}

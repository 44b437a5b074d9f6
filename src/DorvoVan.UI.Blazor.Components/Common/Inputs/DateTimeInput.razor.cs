/*
 * Binds a single date or a date range, stored as Unix-millisecond strings, to a clickable field
 * that opens a calendar popup. OnInitialized seeds a working selection from Value: a string for
 * one date, or a DateRange when T is named DateRange. Calendar picks change only that selection
 * through UpdateDateFromCalendar, and only SaveDate writes it to CurrentValue and closes the
 * popup. The starting Value is kept for the reset control. Open and Close flip the shared _open
 * and _inputFocused flags and, with OpenFixed, fetch placement styles from IFixedService; those
 * flags and styles drive the focus, z-index and visibility classes.
 */
using System.Globalization;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.FocusTrap;
using DorvoVan.UI.Blazor.Components.Common.Inputs.DateTimeInput;
using DorvoVan.UI.Blazor.Components.Common.Overlays;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Models;
using DorvoVan.UI.Blazor.Components.Services.Fixed;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.Inputs;

public partial class DateTimeInput<T> : CLInputBase<T>, ISize, IFixed
{
    [Parameter] public Size? Size { get; set; } = Enums.Size.Medium;
    [Parameter] public bool EnableTimeInput { get; set; }
    [Parameter] public bool ShowDateReset { get; set; } = true;
    [Parameter] public DateTimeOffset MinDate { get; set; } = DateTimeOffset.MinValue;
    [Parameter] public DateTimeOffset MaxDate { get; set; } = DateTimeOffset.MaxValue;
    /// <summary>
    /// The initializer runs when each instance is created, so the fallback date is that moment; it
    /// fills in when Value has no date.
    /// </summary>
    [Parameter] public DateTimeOffset DefaultDate { get; set; } = DateTimeOffset.Now;
    [Parameter] public DateTimeFormatInfo DateTimeFormatInfo { get; set; } = DateTimeFormatInfo.InvariantInfo;
    [Parameter] public string? CalendarPositionClass { get; set; }
    [Parameter] public string? TopOffsetClass { get; set; }
    [Parameter] public string? WrapperClass { get; set; }
    [Parameter] public Placement Placement { get; set; } = Placement.Bottom;
    [Parameter] public bool UseSingleRangeCalendar { get; set; }
    [Parameter] public string? IconClass { get; set; }
    [Parameter] public string? InputClass { get; set; }
    [Parameter] public string? TextClass { get; set; }
    [Parameter] public bool OpenInline { get; set; }
    [Parameter] public bool OpenFixed { get; set; }
    [Parameter] public bool DynamicFixedWidth { get; set; }
    [Parameter] public int? OpenFixedWidth { get; set; }
    [Parameter] public int? OpenFixedMinWidth { get; set; }
    [Parameter] public int? OpenFixedOffset { get; set; } = 6;
    [Parameter] public bool ResetsToInitialValue { get; set; }
    [Inject] private IFixedService FixedService { get; set; }

    private string DateFormat => DateTimeFormatInfo.ShortDatePattern;
    private string TimeFormat => DateTimeFormatInfo.ShortTimePattern;
    private string DisplayFormat => !EnableTimeInput ? DateFormat : $"{DateFormat} {TimeFormat}";
    private string DisplayValue => SelectRange ? RangeDisplayValue : SingleInputDisplayValue;

    /// <summary>
    /// The reset control shows only when reset is allowed, a value is displayed and CurrentValue no
    /// longer equals the value captured in OnInitialized.
    /// </summary>
    private bool IsDateResetVisible =>
        ShowDateReset && DisplayValue != Placeholder && !EqualityComparer<T>.Default.Equals(_initialValue, CurrentValue);

    /// <summary>
    /// Value holds Unix milliseconds as text, so it is parsed back into a DateTimeOffset before
    /// formatting; a null or non-string Value shows the placeholder.
    /// </summary>
    private string SingleInputDisplayValue =>
        Value is string strValue
            ? DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(strValue)).ToString(DisplayFormat)
            : Placeholder;

    private string RangeDisplayValue
    {
        get
        {
            var range = Value as DateRange;

            // The placeholder is used when there is no range or both ends are blank; a range with
            // one end set still gets text.
            if (range is null || string.IsNullOrWhiteSpace(range.StartDate) && string.IsNullOrWhiteSpace(range.EndDate))
                return Placeholder;

            var startText = range.StartDate is null ? null : DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(range.StartDate)).ToString(DisplayFormat);
            var endText = range.EndDate is null ? null : DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(range.EndDate)).ToString(DisplayFormat);
            var endPart = endText is null ? string.Empty : "- " + endText;

            // With only a start this yields the start text followed by a space; with both it
            // yields "start - end".
            return $"{startText} {endPart}";
        }
    }

    /// <summary>
    /// The range mode is chosen by the type's simple name, so any type named DateRange takes the
    /// range paths.
    /// </summary>
    private static bool SelectRange => typeof(T).Name == "DateRange";

    private void FocusIn() => _inputFocused = true;
    private void FocusOut() => _inputFocused = false;

    private void SetSingleDate(DateTimeOffset? date) => _selectedDate = date;
    private void SetStartDate(DateTimeOffset? date) => _selectedRange.Item1 = date;
    private void SetEndDate(DateTimeOffset? date) => _selectedRange.Item2 = date;

    /// <summary>
    /// The focus trap is active only while the calendar is open.
    /// </summary>
    private bool FocusTrapDisabled => !_open;

    /// <summary>
    /// Only the hour, minute and second of these two values are read, by CopyDateWithTimeProps;
    /// their day and offset are ignored.
    /// </summary>
    private readonly DateTimeOffset _defaultStartDate = DateTimeOffset.Parse("00:00:00");
    private readonly DateTimeOffset _defaultEndDate = DateTimeOffset.Parse("23:59:59");

    private async Task SaveDate()
    {
        if (SelectRange)
        {
            // Without time input the start is pinned to 00:00:00 and the end to 23:59:59, so the
            // saved range covers both end days in full.
            var startDate = CopyDateWithTimeProps(_selectedRange.Item1, !EnableTimeInput ? _defaultStartDate : null);
            var endDate = CopyDateWithTimeProps(_selectedRange.Item2, !EnableTimeInput ? _defaultEndDate : null);
            var dateRange = new DateRange((startDate, endDate));
            // The cast succeeds here because in range mode T is DateRange, so the value already
            // has the target type.
            CurrentValue = (T)Convert.ChangeType(dateRange, typeof(T));
        }
        else
        {
            // The selection's own fields are copied, so the stored value keeps the clock reading
            // shown in the picker.
            var selectedDate = _selectedDate;
            var selectedDateWithTime = CopyDateWithTimeProps(selectedDate, !EnableTimeInput ? _defaultStartDate : null);
            // A single date is stored the same way Value is read, as a Unix-millisecond string.
            CurrentValue = (T)Convert.ChangeType(selectedDateWithTime!.Value.ToUnixTimeMilliseconds().ToString(), typeof(T));
        }

        await Close();
    }

    private void HandleDateReset()
    {
        if (!ShowDateReset)
            return;

        if (SelectRange)
        {
            // Reset clears both ends unless ResetsToInitialValue is set and a starting value
            // exists; only then is the starting range restored.
            CurrentValue =
                _initialValue == null || !ResetsToInitialValue
                    ? (T)Convert.ChangeType(new DateRange(((string?)null, null)), typeof(T))
                    : (T)Convert.ChangeType(_initialValue as DateRange, typeof(T))!;

            // The picker selection is reseeded from Value. If Value holds an empty range, it
            // becomes DefaultDate through DefaultDate plus one day.
            InitializeRangeValues();
        }
        else
        {
            // A single date always returns to the starting value, whatever ResetsToInitialValue
            // says.
            CurrentValue = _initialValue;

            InitializeSingleValue();
        }
    }

    /// <summary>
    /// Builds a date from origin's year, month and day with timeSource's clock fields, or origin's
    /// own when timeSource is null. Milliseconds are dropped and the offset is set to zero.
    /// Example: origin at 14:30:12 on some day with timeSource 23:59:59 gives that day at 23:59:59
    /// +00:00. A null origin gives null.
    /// </summary>
    private static DateTimeOffset? CopyDateWithTimeProps(DateTimeOffset? origin, DateTimeOffset? timeSource)
    {
        if (origin == null)
            return null;

        var origDate = origin.Value;

        return new DateTimeOffset(
            year: origDate.Year,
            month: origDate.Month,
            day: origDate.Day,
            hour: timeSource?.Hour ?? origDate.Hour,
            minute: timeSource?.Minute ?? origDate.Minute,
            second: timeSource?.Second ?? origDate.Second,
            offset: TimeSpan.Zero);
    }

    #region ToggleClose

    private async Task Open()
    {
        _open = true;
        _inputFocused = true;

        // Fixed positioning needs both element references, so the styles are fetched when the
        // popup opens.
        if (OpenFixed) await SetFixedStyles();
    }

    private async Task Close()
    {
        _open = false;
        _inputFocused = false;

        // Fixed styles are reset on every close, even when OpenFixed is off.
        await ResetFixedStyles();
    }

    private async Task ToggleDatePicker()
    {
        // A disabled input ignores clicks, so it neither opens nor closes.
        if (Disabled)
            return;

        if (!_open)
            await Open();
        else
            await Close();

        // Re-renders after the awaited open or close, so the flags and styles from the service
        // show.
        await InvokeAsync(StateHasChanged);
    }

    #endregion

    #region Calendar

    private async Task SetFixedStyles() => _calendarStyles = await FixedService.GetPlacementStyles(this, _inputRef, _calendarRef);

    private async Task ResetFixedStyles() => _calendarStyles = await FixedService.ResetPlacementStyles(300);

    #endregion

    #region Init

    private bool _open;
    private bool _inputFocused;

    private ElementReference _inputRef;
    private ElementReference _calendarRef;

    private string? _calendarStyles;

    /// <summary>
    /// These hold the picker's working selection. Calendar picks change them, and Value changes
    /// only when SaveDate runs.
    /// </summary>
    private DateTimeOffset? _selectedDate;
    private (DateTimeOffset?, DateTimeOffset?) _selectedRange;

    /// <summary>
    /// Captured once in OnInitialized and compared by IsDateResetVisible; HandleDateReset restores
    /// it.
    /// </summary>
    private T? _initialValue;

    private void InitializeRangeValues()
    {
        if (Value is null)
        {
            // With no value, a default span starts at DefaultDate and ends two days later.
            _selectedRange = (DefaultDate, DefaultDate.AddDays(2));
        }
        else
        {
            var range = Value as DateRange;
            var startString = range?.StartDate;
            var startDate = startString is null ? DefaultDate : DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(startString));
            var endString = range?.EndDate;
            // A missing end falls back to one day after DefaultDate, independent of the parsed
            // start.
            var endDate = endString is null ? DefaultDate.AddDays(1) : DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(endString));
            _selectedRange = (startDate, endDate);
        }
    }

    private void InitializeSingleValue()
    {
        var strValue = Value as string;

        _selectedDate = strValue is null ? DefaultDate : DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(strValue));
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        if (SelectRange)
            InitializeRangeValues();
        else
            InitializeSingleValue();

        // The starting value is captured after the selection is seeded, so resets and the reset
        // control both compare against it.
        _initialValue = Value;
    }

    /// <summary>
    /// Passes the calendar zero, one or two dates to highlight. Unset ends are skipped, so a range
    /// with only a start yields just that date.
    /// </summary>
    private List<DateTimeOffset> DatesForCalendar
    {
        get
        {
            var dates = new List<DateTimeOffset>();

            if (SelectRange)
            {
                if (_selectedRange.Item1.HasValue)
                    dates.Add(_selectedRange.Item1.Value);

                if (_selectedRange.Item2.HasValue)
                    dates.Add(_selectedRange.Item2.Value);
            }
            else
            {
                if (_selectedDate.HasValue)
                    dates.Add(_selectedDate.Value);
            }

            return dates;
        }
    }

    private void UpdateDateFromCalendar(DateTimeOffset date)
    {
        if (SelectRange)
            UpdateDateRange(date);
        else
            _selectedDate = date;
    }

    /// <summary>
    /// Follows the calendar's two-day selection: a pick after a lone start completes the range
    /// (in date order), any other pick starts a new range.
    /// </summary>
    private void UpdateDateRange(DateTimeOffset date)
    {
        if (_selectedRange.Item1 is { } start && _selectedRange.Item2 is null)
            _selectedRange = date < start ? (date, start) : (start, date);
        else
            _selectedRange = (date, null);
    }
    
    #endregion
    
    #region Styling

    private const string ItemsCenterClass = "flex items-center";
    private const string InputFocusClass = "cursor-pointer border-primary-400/50 ring-2 ring-primary-300";
    private const string InputFocusVisibleClass = "focus-visible:border-primary-400/50 focus-visible:ring-2 focus-visible:ring-primary-300 focus-visible:cursor-pointer";
    private const string InputTransitionClass = "transition duration-200";

    private string WrapperClasses =>
        WrapperClass is null ? "my-4 relative" : $"{WrapperClass} relative";

    private string InputClasses =>
        $"{InputClass} {InputTransitionClass} {InputSizeClass} {InputStateClass} {ItemsCenterClass} border rounded outline-none";

    /// <summary>
    /// Sizes other than Medium and Large yield null, which interpolates as nothing in InputClasses.
    /// </summary>
    private string InputSizeClass => Size switch
    {
        Enums.Size.Medium => "h-8 px-3",
        Enums.Size.Large => "h-10 px-3.5",
        _ => null,
    };

    /// <summary>
    /// The disabled style wins over focus; otherwise the focus ring shows while _inputFocused is
    /// set.
    /// </summary>
    private string InputStateClass =>
        !Disabled
            ? _inputFocused ? InputFocusClass : "cursor-pointer border-gray-200/75 hover:border-gray-300/75 focus-visible:border-primary-400/50 focus-visible:ring-2 focus-visible:ring-primary-300 focus-visible:cursor-pointer"
            : "bg-gray-50 cursor-not-allowed";

    private string TextClasses => $"{TextClass} w-full font-medium line-clamp-1 {TextSizeClass} {TextColorClass}";
    private string TextDisabledClass => !Disabled ? "text-gray-950" : "text-gray-600";
    private string TextSizeClass => Size switch
    {
        Enums.Size.Medium => "text-base",
        Enums.Size.Large => "text-md",
        _ => null,
    };

    /// <summary>
    /// Text is gray when there is no value or the input is disabled, and dark only for an enabled
    /// input with a value.
    /// </summary>
    private string TextColorClass => !Disabled
        ? Value is null ? "text-gray-600" : "text-gray-950"
        : "text-gray-600";

    private string IconClasses => $"{IconClass} text-gray-600 {IconSizeClass}";
    private string IconHoverClasses => $"{IconClasses} hover:text-gray-800";

    private string IconSizeClass => Size switch
    {
        Enums.Size.Medium => "mr-1.5",
        Enums.Size.Large => "mr-1.5",
        _ => null,
    };

    private string ValidationClasses => $"mt-1.5 text-danger-300 {ValidationSizeClass} {ValidationClass}";

    private string ValidationSizeClass => Size switch
    {
        Enums.Size.Medium => "text-sm",
        Enums.Size.Large => "text-base",
        _ => null,
    };

    /// <summary>
    /// Returns no class while closed. The higher layer is used only once fixed placement styles
    /// exist, and the calendar stays one step above the overlay in both cases.
    /// </summary>
    private string OverlayZIndex =>
        !_open ? null :
        !OpenFixed || string.IsNullOrEmpty(_calendarStyles) ? "z-10" : "z-100";

    private string CalendarWrapperClasses =>
        $"w-max bg-white focus:bg-red-300 cursor-default {CalendarZIndex} {CalendarOpenClasses} {CalendarAnimationStyleClasses}";

    /// <summary>
    /// A custom position class replaces all default positioning, including the placement-based top
    /// or bottom anchoring.
    /// </summary>
    private string CalendarWrapperPositionClass => CalendarPositionClass ?? $"absolute -right-4 {CalendarWrapperLocationClasses}";

    /// <summary>
    /// A popup calendar fades and is positioned absolutely, while an inline calendar grows in
    /// height inside the flow without position classes.
    /// </summary>
    private string CalendarAnimationStyleClasses => !OpenInline
        ? "transition-opacity duration-200 " + CalendarWrapperPositionClass
        : "overflow-hidden transition-max-height duration-700 ease-in-out";

    private string CalendarZIndex =>
        !_open ? null :
        !OpenFixed || string.IsNullOrEmpty(_calendarStyles) ? "z-20" : "z-110";

    private string CalendarWrapperLocationClasses =>
        Placement == Placement.Top ? "bottom-full " + TopOffsetClasses : "top-full " + TopOffsetClasses;

    /// <summary>
    /// The default gap goes on the side facing the input: a bottom margin above the field, a top
    /// margin below it.
    /// </summary>
    private string TopOffsetClasses =>
        string.IsNullOrEmpty(TopOffsetClass)
            ? Placement == Placement.Top ? "mb-1.5" : "mt-1.5"
            : TopOffsetClass;

    /// <summary>
    /// A closed calendar stays rendered. As a popup it is transparent and ignores the pointer;
    /// inline it collapses to zero height.
    /// </summary>
    private string CalendarOpenClasses =>
        _open
            ? !OpenInline ? "opacity-100" : "max-h-500"
            : !OpenInline ? "opacity-0 pointer-events-none" : "max-h-0";

    #endregion
}

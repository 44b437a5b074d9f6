/*
 * Renders a date or date-time input for DisplayDate and passes a typed value to the parent only
 * when it parses and passes the range and year checks. ShowTimeInput switches both the text format
 * and the input type. The parent has to update DisplayDate itself after the callback.
 */
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Extensions;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Common.Inputs.DateTimeInput;

public partial class CalendarTextInput : ComponentBase
{
    [Parameter]
    public DateTimeOffset? DisplayDate { get; set; }

    [Parameter]
    public DateTimeOffset MinDate { get; set; } = DateTimeOffset.MinValue;

    [Parameter]
    public DateTimeOffset MaxDate { get; set; } = DateTimeOffset.MaxValue;

    [Parameter]
    public EventCallback<DateTimeOffset?> OnDateManuallyChanged { get; set; }

    [Parameter]
    public bool ShowTimeInput { get; set; } = false;

    private string InputFormat =>
        ShowTimeInput
            ? "yyyy-MM-ddTHH:mm"
            : "yyyy-MM-dd";

    private InputType InputType =>
        ShowTimeInput
            ? InputType.DateTimeLocal
            : InputType.Date;

    /// <summary>
    /// A null DisplayDate shows as an empty field.
    /// </summary>
    private string InputValue => DisplayDate?.ToString(InputFormat) ?? "";

    private void OnValueChanged(string newValue)
    {
        // Unparseable text, including a cleared field, is ignored, so this path never sends null
        // to the parent.
        if (!DateTimeOffset.TryParse(newValue, out var dto))
        {
            return;
        }

        // A parsed date that fails any of these checks is dropped without notice. DisplayDate is
        // left unchanged.
        var isMinDateInRange = dto.CompareDayTo(MinDate) >= 0;
        if (isMinDateInRange == false)
        {
            return;
        }

        var isMaxDateInRange = dto.CompareDayTo(MaxDate) <= 0;
        if (isMaxDateInRange == false)
        {
            return;
        }

        // Dates in the year 2000 or earlier are ignored, even when they fall inside MinDate and
        // MaxDate.
        var isValidYear = dto.Year > 2000;
        if (isValidYear == false)
        {
            return;
        }

        // The callback is not awaited, so this handler returns before the parent has finished
        // handling the date.
        _ = OnDateManuallyChanged.InvokeAsync(dto);
    }
}

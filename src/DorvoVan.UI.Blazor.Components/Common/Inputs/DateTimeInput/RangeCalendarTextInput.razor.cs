/*
 * Renders the start and end of a date range as two CalendarTextInput fields inside one flex
 * wrapper. Each field shows one side of SelectedRange and sends manual edits to its own callback,
 * so the parent rebuilds the range. MinDate, MaxDate and ShowTimeInput are passed unchanged to
 * both fields.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Components.Common.Inputs.DateTimeInput;

public class RangeCalendarTextInput : ComponentBase
{
    [Parameter]
    public (DateTimeOffset? start, DateTimeOffset? end) SelectedRange { get; set; }

    /// <summary>
    /// MinDate and MaxDate default to the full DateTimeOffset range, so leaving them unset passes
    /// the widest possible bounds to both fields.
    /// </summary>
    [Parameter]
    public DateTimeOffset MinDate { get; set; } = DateTimeOffset.MinValue;

    [Parameter]
    public DateTimeOffset MaxDate { get; set; } = DateTimeOffset.MaxValue;

    [Parameter]
    public EventCallback<DateTimeOffset?> OnStartDateManuallyChanged { get; set; }

    [Parameter]
    public EventCallback<DateTimeOffset?> OnEndDateManuallyChanged { get; set; }

    [Parameter]
    public bool ShowTimeInput { get; set; } = false;
    
    /// <summary>
    /// When time inputs are shown, the two fields stack vertically (flex-col); otherwise they sit
    /// side by side in a row.
    /// </summary>
    private string WrapperClasses => $"flex gap-2 {WrapperFlexDirection}";

    private string WrapperFlexDirection => ShowTimeInput ? "flex-col" : "flex-row";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", WrapperClasses);

        builder.OpenComponent<CalendarTextInput>(2);
        // The start field shows SelectedRange.start and reports edits to
        // OnStartDateManuallyChanged; the end field below does the same with end and
        // OnEndDateManuallyChanged.
        builder.AddComponentParameter(3, "DisplayDate", SelectedRange.start);
        builder.AddComponentParameter(4, "OnDateManuallyChanged", EventCallback.Factory.Create<DateTimeOffset?>(this, OnStartDateManuallyChanged));
        builder.AddComponentParameter(5, "MinDate", MinDate);
        builder.AddComponentParameter(6, "MaxDate", MaxDate);
        builder.AddComponentParameter(7, "ShowTimeInput", ShowTimeInput);
        builder.CloseComponent();

        builder.OpenComponent<CalendarTextInput>(9);
        builder.AddComponentParameter(10, "DisplayDate", SelectedRange.end);
        builder.AddComponentParameter(11, "OnDateManuallyChanged", EventCallback.Factory.Create<DateTimeOffset?>(this, OnEndDateManuallyChanged));
        builder.AddComponentParameter(12, "MinDate", MinDate);
        builder.AddComponentParameter(13, "MaxDate", MaxDate);
        builder.AddComponentParameter(14, "ShowTimeInput", ShowTimeInput);
        builder.CloseComponent();

        builder.CloseElement();
    }
}

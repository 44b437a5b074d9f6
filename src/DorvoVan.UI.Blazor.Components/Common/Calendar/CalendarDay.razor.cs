/*
 * Renders one calendar day cell that shows its day-of-month and reports Date to OnDateSelected
 * when clicked, unless the day is disabled. Its look depends on Disabled, Selected and Shaded, in
 * that order of precedence.
 */
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.Calendar;

/// <summary>
/// Individual day within the calendar.
/// </summary>
public class CalendarDay : CLComponentBase, IDisabled
{
    [Parameter]
    public DateTimeOffset Date { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public bool Selected { get; set; }

    [Parameter]
    public EventCallback<DateTimeOffset> OnDateSelected { get; set; }

    [Parameter]
    public bool Shaded { get; set; }

    /// <summary>
    /// The onclick handler is attached even for disabled days, so this early return is the only
    /// thing that stops a disabled day from being selected.
    /// </summary>
    private void OnClick()
    {
        if (Disabled)
        {
            return;
        }

        OnDateSelected.InvokeAsync(Date);
    }

    private string WrapperClasses => $"flex text-md items-center w-8 h-8 {WrapperStateClass}";

    private string WrapperStateClass
    {
        get
        {
            // Arms are tried top to bottom. Example: a day that is both Selected and Shaded gets
            // the bg-primary-400 selected style; Disabled plus Selected gets the plain white
            // disabled style.
            var result = (Disabled, Selected, Shaded) switch
            {
                (true, _, _) => "cursor-default bg-white text-gray-600",
                (_, true, _) => "rounded cursor-pointer bg-primary-400 text-white",
                (_, _, false) => "rounded cursor-pointer bg-white text-gray-950 hover:bg-primary-100 hover:text-primary-400",
                (_, _, true) => "cursor-pointer bg-primary-200 text-gray-950",
            };

            return result;
        }
    }

    private string? HoverClass => Disabled ? null : "hover:bg-primary-100 hover:text-primary-400";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "role", "button");
        builder.AddAttribute(2, "class", WrapperClasses);
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "m-auto");
        // Only the day-of-month (1 to 31) of Date is shown.
        builder.AddContent(6, Date.Day);
        builder.CloseElement();
        builder.CloseElement();
    }
}

/*
 * Extends an option value with per-item state for a select list. That state is an Id reported
 * through OnClick, checkbox and check-circle flags, and computed class strings that highlight
 * selected items.
 */
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;

public record SelectOptionItem<TValue, TData> : SelectOptionValue<TValue, TData>
{
    public int Id { get; init; }

    public bool ShowCheckbox { get; init; }

    public bool Multiselect { get; init; }

    public EventCallback<int> OnClick { get; init; }

    public bool ShowCheckCircle { get; init; }

    /// <summary>
    /// Handle option click
    /// </summary>
    public void HandleClick() => OnClick.InvokeAsync(Id);

    /// <summary>
    /// Selected items get bg-primary-50 text-primary-400 in front of the shared layout classes;
    /// other items get only a gray hover background.
    /// </summary>
    public string WrapperClass =>
        $"{WrapperSelectedClass} rounded flex items-center text-base w-full py-1 px-2 space-x-2 cursor-pointer";


    private string WrapperSelectedClass =>
        Selected ? $"bg-primary-50 text-primary-400" : "hover:bg-gray-50";

    public string IconClass => $"h-4.5 w-4.5 rounded-full object-contain";
}

/*
 * Shows a bottom-right popup with a spinning "Syncing your accounts..." header, an optional status
 * table, and an indeterminate progress bar along its bottom edge. Clicking the header flips
 * `_expanded`. The arrow icon and the `ImportStatusTable` both follow that flag.
 * `SetParametersAsync` collapses the popup whenever the parent supplies `Visible` as true. Hiding
 * only swaps CSS classes, so the component stays mounted and keeps its state while hidden.
 */
using static DorvoVan.UI.Blazor.Components.Common.Attributes;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Progress;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.ImportStatus;

// ReSharper disable RedundantNameQualifier
public class ImportStatusPopup : ComponentBase
{
    /// <summary>
    /// Only the header click sets this to true. `SetParametersAsync` resets it, and
    /// `BuildRenderTree` reads it to choose the arrow icon and decide whether the table exists.
    /// </summary>
    private bool _expanded;

    private const string HeaderClass =
        "flex items-center justify-between w-full px-2 py-3 hover:cursor-pointer";

    [Parameter]
    public bool Visible { get; set; }

    private void OnToggleExpand()
    {
        _expanded = !_expanded;
    }

    public override async Task SetParametersAsync(ParameterView parameters)
    {
        // `TryGetValue` sees only parameters supplied in this batch. Any parent render that passes
        // `Visible` as true collapses the panel, even if it was already visible. An absent or
        // false `Visible` leaves `_expanded` as it was. The reset must come before
        // `base.SetParametersAsync`, which assigns the properties and starts the render that reads
        // `_expanded`.
        if (parameters.TryGetValue<bool>(nameof(Visible), out var visible) && visible)
        {
            _expanded = false;
        }
        
        await base.SetParametersAsync(parameters);
    }

    /// <summary>
    /// `Visible` only switches between `flex` and `hidden`. The markup and child components are
    /// still built while hidden.
    /// </summary>
    private string WrapperClass =>
        $"{FadeInAnimation[AnimationDuration.Quick]} {(Visible ? "flex" : "hidden")} fixed bottom-[0.05rem] right-0 md:right-20 z-20 bg-white border-gray-300 border rounded-t self-end flex-col w-full md:w-[31rem]";

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", WrapperClass);

        __builder.OpenElement(2, "div");
        __builder.AddAttribute(3, "class", HeaderClass);
        // The whole header row is the toggle target, not just the arrow.
        __builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnToggleExpand));

        __builder.OpenElement(5, "div");
        __builder.AddAttribute(6, "class", "flex items-center");
        __builder.OpenComponent<Icon>(7);
        __builder.AddComponentParameter(8, "Type", IconType.CircleNotch);
        __builder.AddComponentParameter(9, "Size", (Size?)Size.Tiny);
        __builder.AddComponentParameter(10, "Spin", true);
        __builder.AddComponentParameter(11, "Fill", Fill.Solid);
        __builder.AddComponentParameter(12, "Class", "text-gray-700 ml-2 !opacity-100 mr-2.5");
        __builder.CloseComponent();

        __builder.OpenElement(13, "div");
        __builder.AddAttribute(14, "class", "text-md font-medium text-gray-950");
        __builder.AddContent(15, "Syncing your accounts...");
        __builder.CloseElement();
        __builder.CloseElement();

        __builder.OpenComponent<Icon>(16);
        // The arrow points down while the table is open and up while it is closed.
        __builder.AddComponentParameter(17, "Type", _expanded ? IconType.ArrowDown : IconType.ArrowUp);
        __builder.AddComponentParameter(18, "Size", (Size?)Size.Small);
        __builder.AddComponentParameter(19, "Class", "mr-2");
        __builder.CloseComponent();
        __builder.CloseElement();

        // The table is added only while expanded. Collapsing removes `ImportStatusTable` from the
        // render tree, so it is built fresh on each expand.
        if (_expanded)
        {
            __builder.OpenElement(20, "div");
            __builder.AddAttribute(21, "class", "overflow-y-auto max-h-[80vh]");
            __builder.OpenComponent<ImportStatusTable>(22);
            __builder.AddComponentParameter(23, "Class", "px-4 pt-1");
            __builder.CloseComponent();
            __builder.CloseElement();
        }

        // The progress bar sits outside the `_expanded` check, so it shows in both collapsed and
        // expanded states.
        __builder.OpenComponent<ProgressBar>(24);
        __builder.AddComponentParameter(25, "Indeterminate", true);
        __builder.AddComponentParameter(26, "Size", Size.None);
        __builder.CloseComponent();

        __builder.CloseElement();
    }
}
// ReSharper restore RedundantNameQualifier

/*
 * Renders the mobile classification cell: a round icon that toggles row selection, an edit badge
 * for edited transactions, and the classification name. When Selected is true the icon becomes a
 * white check on the primary background. Otherwise it shows the inherited ClassificationIcon in
 * its gain or loss colour on gray. A click only reports the wanted state through the cascaded
 * OnSelect. The cell changes only when the ancestor cascades a new Selected value.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Base;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using static DorvoVan.UI.Blazor.Components.Common.Attributes;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Mobile;

// Inside the namespace, so it wins over the Transaction components of the enclosing namespaces.
using Transaction = DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction;

public class ClassificationDisplay : ClassificationDisplayBase
{
    [CascadingParameter(Name = "OnSelect")]
    public EventCallback<(long, bool)>? OnSelect { get; set; }

    [CascadingParameter(Name = "Selected")]
    public bool Selected { get; set; }

    /// <summary>
    /// Sends the transaction id and the opposite of the current selection, so a selected row asks
    /// to be cleared. OnSelect must be cascaded; if it is null, reading Value throws.
    /// </summary>
    private void HandleClassificationIconClick()
    {
        var wasSelected = Selected;
        OnSelect!.Value.InvokeAsync((Transaction.Id, !wasSelected));
    }

    /// <summary>
    /// Both icon variants are absolute, so they sit in the same spot inside the relative wrapper;
    /// FadeInAnimation gives each swap a 300 ms fade.
    /// </summary>
    private static string ClassificationIconCommonClass =>
        $"{FadeInAnimation[AnimationDuration.Ms300]} " +
        "absolute h-5 w-5 rounded-full";

    private string ClassificationIconWrapperClass =>
        $"{ClassificationSelectedBackgroundClass} " +
        "relative rounded-full items-center justify-center " +
        "flex shrink-0 h-9 w-9";

    private string ClassificationIconClass =>
        $"{ClassificationColorClass} " +
        $"{ClassificationSelectedBackgroundClass} " +
        ClassificationIconCommonClass;

    private string ClassificationSelectedIconClass =>
        $"{ClassificationSelectedBackgroundClass} " +
        $"{ClassificationIconCommonClass} text-white";

    /// <summary>
    /// The wrapper and both icon variants share this background, so the whole circle changes colour
    /// together when selection changes.
    /// </summary>
    private string ClassificationSelectedBackgroundClass =>
        !Selected
            ? "bg-gray-200"
            : "bg-primary-400";

    /// <summary>
    /// Each branch uses its own sequence numbers, 6 to 8 for the check and 9 to 11 for the
    /// classification icon, so the renderer treats them as different components when Selected
    /// flips.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "flex items-center space-x-2");

        __builder.OpenElement(2, "div");
        __builder.AddAttribute(
            3,
            "onclick",
            EventCallback.Factory.Create<MouseEventArgs>(
                this,
                HandleClassificationIconClick
            )
        );
        // Stopping propagation keeps a selection click from also reaching click handlers on
        // enclosing elements, such as the row.
        __builder.AddEventStopPropagationAttribute(4, "onclick", true);

        __builder.AddAttribute(5, "class", ClassificationIconWrapperClass);

        if (Selected)
        {
            __builder.OpenComponent<Icon>(6);
            __builder.AddAttribute(
                7,
                "Type",
                IconType.Check
            );
            __builder.AddAttribute(
                8,
                "Class",
                ClassificationSelectedIconClass
            );
            __builder.CloseComponent();
        }
        else
        {
            __builder.OpenComponent<Icon>(9);
            __builder.AddAttribute(
                10,
                "Type",
                ClassificationIcon
            );
            __builder.AddAttribute(
                11,
                "Class",
                ClassificationIconClass
            );
            __builder.CloseComponent();
        }

        // The edit badge is absolute inside the relative wrapper, so it overlaps the circle's
        // lower-left edge instead of taking space in the flex row.
        if (Transaction.Edited)
        {
            __builder.OpenElement(12, "div");
            __builder.AddAttribute(
                13,
                "class",
                "absolute flex flex-shrink-0 items-center justify-center rounded-full " +
                "bg-gray-900 left-5 -bottom-1 h-4.5 w-4.5 " +
                "border border-white"
            );
            __builder.OpenComponent<Icon>(14);
            __builder.AddAttribute(
                15,
                "Type",
                IconType.Edit
            );
            __builder.AddAttribute(
                16,
                "Class",
                $"w-3 h-3 rounded-full bg-gray-900 " +
                "text-white w-3 h-3 flex-shrink-0"
            );
            __builder.CloseComponent();
            __builder.CloseElement();
        }

        __builder.CloseElement();
        // Whitespace text between the icon wrapper and the name, which affects inline spacing.
        __builder.AddContent(17, "\n\n    ");

        __builder.OpenElement(18, "span");
        __builder.AddAttribute(19, "class", "text-gray-950 truncate");
        // The name is truncated with an ellipsis when the cell is too narrow.
        __builder.AddContent(20, DisplayClassification.Name);
        __builder.CloseElement();

        __builder.CloseElement();
    }
}

/*
 * Shows one transaction's classification as a vertical stack: a round gray badge holding the
 * classification icon, the classification name, then the transaction's timestamp. The icon, its
 * colour class, the displayed classification, the transaction and the culture all come from the
 * inherited base class. This class only lays them out and formats the date.
 */
using Microsoft.AspNetCore.Components.Rendering;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Base;
using static DorvoVan.UI.Blazor.Components.Common.Attributes;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using TransactionBase = DorvoVan.UI.State.Features.Individual.Transactions.Models.TransactionBase;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionDetails.Mobile;

public class ClassificationDisplay : ClassificationDisplayBase {
    private const string ClassificationIconWrapperClass = "relative rounded-full items-center justify-center flex shrink-0 h-12 w-12 bg-gray-200";

    /// <summary>
    /// Prefixes the slow fade-in animation classes. The result is rebuilt on every read because it
    /// is an expression-bodied property.
    /// </summary>
    private static string ClassificationIconCommonClass =>
        FadeInAnimation[AnimationDuration.Slow] + " bg-gray-200 absolute h-7 w-7 rounded-full";

    /// <summary>
    /// Puts the classification's colour class first, then the shared sizing, positioning and
    /// animation classes.
    /// </summary>
    private string ClassificationIconClass => ClassificationColorClass + " " + ClassificationIconCommonClass;

    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex items-center flex-col");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", ClassificationIconWrapperClass);
        builder.OpenComponent<Icon>(4);
        builder.AddComponentParameter(5, "Type", ClassificationIcon);
        builder.AddComponentParameter(6, "Class", ClassificationIconClass);
        builder.CloseComponent();
        builder.CloseElement();
        // Whitespace text between elements. The fixed sequence numbers let the renderer match
        // frames across re-renders.
        builder.AddMarkupContent(7, "\n\n    ");

        builder.OpenElement(8, "span");
        builder.AddAttribute(9, "class", "text-gray-950 text-lg font-medium truncate my-1.5");
        builder.AddContent(10, DisplayClassification.Name);
        builder.CloseElement();
        builder.AddMarkupContent(11, "\n\n    ");

        builder.OpenElement(12, "span");
        builder.AddAttribute(13, "class", "text-gray-800 text-base font-medium truncate");
        // A null Timestamp makes the formatted value null, so the span renders empty instead of
        // throwing. The format is an abbreviated month, a two-digit day and year, and a 12-hour
        // time with the AM/PM designator. Names and designators come from the individual state's
        // culture.
        var timestamp = ((TransactionBase)Transaction).Timestamp;
        builder.AddContent(14, timestamp?.ToString("MMM dd, yyyy hh:mm tt", IndividualState.Value.CultureInfo));
        builder.CloseElement();

        builder.CloseElement();
    }
}

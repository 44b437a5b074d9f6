/*
 * Shows a warning icon button inside a tooltip for a transaction that lacks a historical price.
 * Like the cost basis aside, it only forwards the click, here to a callback cascaded as
 * OnMissingHistoricalPriceClick. The tooltip appears on desktop and is disabled in mobile mode.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides.WarningAsides.Base;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides.WarningAsides;

public class MissingHistoricalPriceWarningAside : TransactionWarningAsideBase
{
    /// <summary>
    /// The cascade name must match the ancestor's exactly; if none matches, the default callback
    /// makes clicks do nothing.
    /// </summary>
    [CascadingParameter(Name = "OnMissingHistoricalPriceClick")]
    public EventCallback OnMissingHistoricalPriceClicked { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Tooltip wraps the button, and its content, placement and disabled state are set before
        // the child fragment.
        __builder.OpenComponent<Tooltip>(0);
        // The message is fixed text and does not depend on the transaction's data.
        __builder.AddAttribute(1, "Content", "Missing Historical Price. Click to review.");
        // The tooltip is placed above the button, matching the other warning asides.
        __builder.AddAttribute(
            2,
            "Placement",
            global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<global::DorvoVan.UI.Blazor.Components.Enums.Placement>>(
                new global::System.Nullable<global::DorvoVan.UI.Blazor.Components.Enums.Placement>(
                    global::DorvoVan.UI.Blazor.Components.Enums.Placement.Top
                )
            )
        );
        // Disabled mirrors the inherited Mobile flag from the warnings container.
        __builder.AddAttribute(
            3,
            "Disabled",
            global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(
                Mobile
            )
        );
        // The fragment's sequence numbers continue from 5 and are scoped to its own builder.
        __builder.AddAttribute(
            4,
            "ChildContent",
            (global::Microsoft.AspNetCore.Components.RenderFragment)(
                (__builder2) =>
                {
                    __builder2.OpenComponent<IconButton>(5);
                    // Constrast is the display type name as defined; it keeps this button visually
                    // apart from the other two warnings.
                    __builder2.AddAttribute(
                        6,
                        "DisplayType",
                        global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<global::DorvoVan.UI.Common.Enums.DisplayType>>(
                            new global::System.Nullable<global::DorvoVan.UI.Common.Enums.DisplayType>(
                                global::DorvoVan.UI.Common.Enums.DisplayType.Constrast
                            )
                        )
                    );
                    // All three warning asides use the same triangle icon, so only the display
                    // type and tooltip text tell them apart.
                    __builder2.AddAttribute(
                        7,
                        "Icon",
                        global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::DorvoVan.UI.Common.Enums.IconType>(
                            global::DorvoVan.UI.Common.Enums.IconType.TriangleWarning
                        )
                    );
                    // The shared class re-enables pointer events, so the button can be clicked
                    // even inside a wrapper that blocks them.
                    __builder2.AddAttribute(
                        8,
                        "Class",
                        global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(
                            WarningButtonClass
                        )
                    );
                    // The cascaded EventCallback is adapted to the MouseEventArgs callback the
                    // button expects, and the same ancestor handler is kept.
                    __builder2.AddAttribute(
                        9,
                        "OnClick",
                        global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnMissingHistoricalPriceClicked))
                    );
                    // StopPropagation stops the click at the button, so ancestors do not also
                    // react to it.
                    __builder2.AddAttribute(
                        10,
                        "StopPropagation",
                        global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(
                            true
                        )
                    );
                    __builder2.CloseComponent();
                }
            )
        );
        __builder.CloseComponent();
    }
}

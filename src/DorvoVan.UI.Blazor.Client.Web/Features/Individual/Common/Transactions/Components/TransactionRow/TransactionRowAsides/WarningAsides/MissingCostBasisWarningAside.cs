/*
 * Shows a warning icon button inside a tooltip for a transaction that is missing cost basis. The
 * component does not handle the click itself. It forwards the click to a callback cascaded under
 * the name OnMissingCostBasisClick. In mobile mode the tooltip is disabled, but the button still
 * works.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides.WarningAsides.Base;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides.WarningAsides;

public class MissingCostBasisWarningAside : TransactionWarningAsideBase
{
    /// <summary>
    /// If no ancestor cascades this name, the callback stays default, has no delegate, and a click
    /// does nothing.
    /// </summary>
    [CascadingParameter(Name = "OnMissingCostBasisClick")]
    public EventCallback OnMissingCostBasisClicked { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The tooltip is the outer component, and the button is passed in as its child content.
        __builder.OpenComponent<Tooltip>(0);
        __builder.AddAttribute(1, "Content", "Missing Cost Basis. Click to review.");
        __builder.AddAttribute(
            2,
            "Placement",
            global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<global::DorvoVan.UI.Blazor.Components.Enums.Placement>>(
                new global::System.Nullable<global::DorvoVan.UI.Blazor.Components.Enums.Placement>(
                    global::DorvoVan.UI.Blazor.Components.Enums.Placement.Top
                )
            )
        );
        // Disabled follows Mobile, so on mobile the button shows without its hover text.
        __builder.AddAttribute(
            3,
            "Disabled",
            global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(
                Mobile
            )
        );
        // The child fragment writes through its own builder, and its sequence numbers continue
        // from 5 to 10.
        __builder.AddAttribute(
            4,
            "ChildContent",
            (global::Microsoft.AspNetCore.Components.RenderFragment)(
                (__builder2) =>
                {
                    // Silver distinguishes this warning from the historical price and deposit
                    // warnings, which use other display types.
                    __builder2.OpenComponent<IconButton>(5);
                    __builder2.AddAttribute(
                        6,
                        "DisplayType",
                        global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<global::DorvoVan.UI.Common.Enums.DisplayType>>(
                            new global::System.Nullable<global::DorvoVan.UI.Common.Enums.DisplayType>(
                                global::DorvoVan.UI.Common.Enums.DisplayType.Silver
                            )
                        )
                    );
                    __builder2.AddAttribute(
                        7,
                        "Icon",
                        global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::DorvoVan.UI.Common.Enums.IconType>(
                            global::DorvoVan.UI.Common.Enums.IconType.TriangleWarning
                        )
                    );
                    __builder2.AddAttribute(
                        8,
                        "Class",
                        global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(
                            WarningButtonClass
                        )
                    );
                    // Creating the click callback from an existing EventCallback reuses that
                    // callback, so the click goes straight to the ancestor's handler. TypeCheck
                    // returns its argument unchanged and only fixes the parameter type.
                    __builder2.AddAttribute(
                        9,
                        "OnClick",
                        global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnMissingCostBasisClicked))
                    );
                    // StopPropagation keeps the warning click from also selecting or opening the
                    // row beneath it.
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
        // Closes the tooltip, which was opened before its attributes and child content.
        __builder.CloseComponent();
    }
}

/*
 * Shows a warning icon button inside a tooltip for deposits that are missing cost basis. Unlike
 * the sibling asides, it handles the click itself. The click opens DepositMissingCostBasisModal
 * through the injected modal service, passing the cascaded Transaction and the AssetId parameter.
 * The handler then waits until the modal finishes. The tooltip is disabled in mobile mode, and the
 * button uses the Caramel display type.
 */
using System.Threading.Tasks;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides.WarningAsides.Base;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Modals.DepositMissingCostBasis;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides.WarningAsides;

public class MissingDepositCostBasisWarningAside : TransactionWarningAsideBase
{
    /// <summary>
    /// The modal service must be injected, because every click goes through it.
    /// </summary>
    [Inject]
    public required IModalService ModalService { get; set; }

    /// <summary>
    /// The parent supplies the asset this warning refers to, and the modal receives it unchanged,
    /// null included.
    /// </summary>
    [Parameter]
    public string AssetId { get; set; }

    /// <summary>
    /// Builds options and parameters fresh on each click, then awaits the modal; its Result is not
    /// read here.
    /// </summary>
    private async Task HandleDepositMissingCostBasisClicked()
    {
        // The width is given as CSS classes: full width on small screens and a fixed w-96 from the
        // sm breakpoint up.
        ModalOptions options = new() { Width = "w-full sm:w-96" };
        // Parameters and Result are the types imported from the deposit modal's namespace; they
        // are not general modal types.
        Parameters parameters = new() { Transaction = Transaction, AssetId = AssetId };

        // Awaiting keeps the click handler's task pending until the modal service completes it.
        await ModalService.Show<
            DepositMissingCostBasisModal,
            Parameters,
            Result
        >(parameters, options);
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Tooltip>(0);
        // The tooltip text sits directly on the Tooltip component and does not depend on the
        // transaction.
        __builder.AddAttribute(1, "Content", "Deposits missing basis. Click to review.");
        __builder.AddAttribute(
            2,
            "Placement",
            global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<global::DorvoVan.UI.Blazor.Components.Enums.Placement>>(
                new global::System.Nullable<global::DorvoVan.UI.Blazor.Components.Enums.Placement>(
                    global::DorvoVan.UI.Blazor.Components.Enums.Placement.Top
                )
            )
        );
        // With Mobile set, the tooltip is off and the button still shows.
        __builder.AddAttribute(
            3,
            "Disabled",
            global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(
                Mobile
            )
        );
        // The button is passed as the tooltip's child content and rendered with its own builder.
        __builder.AddAttribute(
            4,
            "ChildContent",
            (global::Microsoft.AspNetCore.Components.RenderFragment)(
                (__builder2) =>
                {
                    __builder2.OpenComponent<IconButton>(5);
                    // Caramel sets this warning apart from the Silver cost basis warning and the
                    // Constrast historical price warning.
                    __builder2.AddAttribute(
                        6,
                        "DisplayType",
                        global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<global::DorvoVan.UI.Common.Enums.DisplayType>>(
                            new global::System.Nullable<global::DorvoVan.UI.Common.Enums.DisplayType>(
                                global::DorvoVan.UI.Common.Enums.DisplayType.Caramel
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
                    // The handler is wrapped as a Func returning Task, so the task-returning
                    // factory overload is chosen and the event pipeline awaits the modal flow.
                    __builder2.AddAttribute(
                        9,
                        "OnClick",
                        global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Func<global::System.Threading.Tasks.Task>(HandleDepositMissingCostBasisClicked)))
                    );
                    // StopPropagation keeps opening the modal from also triggering the row's own
                    // click handling.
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

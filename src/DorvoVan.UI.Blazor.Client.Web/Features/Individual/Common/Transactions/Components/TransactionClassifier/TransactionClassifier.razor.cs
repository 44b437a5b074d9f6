/*
 * Renders the classification picker for one transaction. When the provider offers options, it
 * shows a header and one toggle button per option, the buttons only when classification is
 * enabled. Below them come disabled merge-hint buttons with tooltips and help text for the
 * displayed classification. An action row holds the report, cancel and save controls. With no
 * options it shows a fixed unrecognized-transaction message instead. Toggle handlers and displayed
 * state come from TransactionClassifierBase, and both cancel and save report back through
 * OnClassificationSave.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionClassifier.Base;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionClassifier;

public class TransactionClassifier : TransactionClassifierBase
{
    /// <summary>
    /// Invoked with false by the Cancel button, and also handed to SaveClassificationButton.
    /// </summary>
    [Parameter]
    public EventCallback<bool> OnClassificationSave { get; set; }

    [Parameter]
    public bool ShowCancelButton { get; set; } = false;


    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "flex flex-col h-full w-full py-0 cursor-default");
        // An empty option set swaps the whole body for the unrecognized-transaction message,
        // hiding header, hints and actions.
        if (ClassificationOptions.Any())
        {
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "text-xl font-medium text-gray-950 mb-4");
            __builder.AddContent(4, HeaderText);
            __builder.CloseElement();
            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "class", "flex flex-wrap max-w-sm -mx-1");
            foreach (var classification in ClassificationOptions)
            {
                // These values are computed before the fragment is built, so each deferred lambda
                // captures this iteration's classification, toggle state and handler.
                bool toggled = IsToggled(classification);
                Action<ToggleEvent<string>> onToggle = OnClassificationToggled(classification);
                bool disabled = !IsClassificationEnabled;
                // With classification disabled, no option buttons are rendered at all; the header
                // then reads Transaction Type, and only hints, help text and actions remain.
                if (IsClassificationEnabled)
                {
                    RenderFragment renderContent = (RenderTreeBuilder __builder2) => {
                        __builder2.OpenComponent<ToggleButton>(7);
                        __builder2.AddComponentParameter(8, "Toggled", ((object)(toggled)));
                        __builder2.AddComponentParameter(9, "Class", "mx-1 my-1");
                        __builder2.AddComponentParameter(10, "OnToggle", ((object)(EventCallback.Factory.Create<ToggleEvent<string>>(this, onToggle))));
                        __builder2.AddComponentParameter(11, "DisplayType", ((object)(new Nullable<DorvoVan.UI.Common.Enums.DisplayType>(DorvoVan.UI.Common.Enums.DisplayType.Tertiary))));
                        __builder2.AddComponentParameter(12, "Disabled", ((object)(disabled)));
                        __builder2.AddAttribute(13, "ChildContent", (RenderFragment)((__builder3) => {
                            __builder3.AddContent(14, classification.Name);
                        }));
                        // Keying by Value keeps each button's component instance matched to its
                        // option when the option list changes between renders.
                        __builder2.SetKey(classification.Value);
                        __builder2.CloseComponent();
                    };
                    __builder.AddContent(15, renderContent);
                }
            }
            // Merge hints depend only on the transaction's stored classification, not on a pending
            // choice, and render as untoggled, disabled buttons inside a tooltip placed to the
            // right.
            foreach (var classification in ClassificationProvider.GetMergeHintsForClassification(Transaction.Classification))
            {
                var tooltipContent = $"Select two transactions to merge them into a {classification.Name}";
                __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Tooltip.Tooltip>(16);
                __builder.AddComponentParameter(17, "Content", ((object)(tooltipContent)));
                __builder.AddComponentParameter(18, "Placement", ((object)(new Nullable<DorvoVan.UI.Blazor.Components.Enums.Placement>(DorvoVan.UI.Blazor.Components.Enums.Placement.Right))));
                __builder.AddAttribute(19, "ChildContent", (RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Buttons.ToggleButton>(20);
                    __builder2.AddComponentParameter(21, "Toggled", ((object)(false)));
                    __builder2.AddComponentParameter(22, "Class", ((object)("m-1")));
                    __builder2.AddComponentParameter(23, "DisplayType", ((object)(new Nullable<DorvoVan.UI.Common.Enums.DisplayType>(DorvoVan.UI.Common.Enums.DisplayType.Tertiary))));
                    __builder2.AddComponentParameter(24, "Disabled", ((object)(true)));
                    __builder2.AddAttribute(25, "ChildContent", (RenderFragment)((__builder3) => {
                        __builder3.AddContent(26, classification.Name);
                    }));
                    __builder2.SetKey(classification.Value);
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
            }
            __builder.CloseElement();
            __builder.OpenElement(27, "div");
            __builder.AddAttribute(28, "class", "mt-4 max-w-xs");
            __builder.OpenComponent<DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionClassifier.ClassificationHelpText>(29);
            // Help text follows DisplayClassification, so it changes as soon as a choice is
            // pending, before saving.
            __builder.AddComponentParameter(30, "Classification", ((object)(DisplayClassification)));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.OpenElement(31, "div");
            __builder.AddAttribute(32, "class", "flex justify-end mt-4 w-full");
            // The report button appears only for transactions whose IsUnknown check passes.
            if (Transaction.IsUnknown())
            {
                __builder.OpenComponent<DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionClassifier.ReportTransactionButton>(33);
                __builder.CloseComponent();
            }
            if (ShowCancelButton)
            {
                __builder.OpenComponent<Button>(34);
                __builder.AddComponentParameter(35, "Class", ((object)("mr-4")));
                __builder.AddComponentParameter(36, "DisplayType", ((object)(new Nullable<DorvoVan.UI.Common.Enums.DisplayType>(DorvoVan.UI.Common.Enums.DisplayType.Custom))));
                __builder.AddComponentParameter(37, "Size", ((object)(new Nullable<DorvoVan.UI.Blazor.Components.Enums.Size>(DorvoVan.UI.Blazor.Components.Enums.Size.Small))));
                // Cancel reuses the save callback with false, so the parent handles both outcomes
                // through one handler.
                __builder.AddComponentParameter(38, "OnClick", ((object)(EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClassificationSave.InvokeAsync(false)))));
                __builder.AddAttribute(39, "ChildContent", (RenderFragment)((__builder2) => {
                    __builder2.AddContent(40, "Cancel");
                }));
                __builder.CloseComponent();
            }
            __builder.OpenComponent<DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionClassifier.SaveClassificationButton>(41);
            __builder.AddComponentParameter(42, "OnClassificationSave", ((object)(EventCallback.Factory.Create<bool>(this, OnClassificationSave))));
            __builder.CloseComponent();
            __builder.CloseElement();
        }
        else
        {
            // Emitted as a single markup block because it contains nothing that changes between
            // renders.
            __builder.AddMarkupContent(43, "<div class=\"flex flex-col items-center justify-center h-full w-full py-0 md:py-2 cursor-default\"><img src=\"/assets/individual/import/empty_state.svg\" alt=\"spaceship\">\n            <div class=\"text-xl font-medium text-gray-950 mb-4\">\n                Unrecognized transaction\n            </div>\n            <div class=\"text-base font-normal text-gray-700 text-center\">\n                This transaction was not recognized as any possible type.\n                <br>\n                Please message our support team to learn more.\n            </div></div>");
        }
        __builder.CloseElement();
    }
}

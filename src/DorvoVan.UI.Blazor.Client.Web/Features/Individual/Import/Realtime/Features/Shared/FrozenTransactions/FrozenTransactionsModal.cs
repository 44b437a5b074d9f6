/*
 * Renders the dialog warning that imported transactions would change a frozen report, and turns
 * the user's choice into a Result. The message counts Param.FrozenTransactionIds. The primary
 * button settles with SkipAffectedTransactions, while both the Cancel button and closing the
 * dialog settle with CancelImport, which FrozenTransactionsHandler turns into a cancelled import.
 * The body links to the tax settings page, where the report can be unfrozen.
 */
using DorvoVan.Messaging.TransactionsService.Features.Import.Shared.FrozenTransactions;
using DorvoVan.UI.Common.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Extensions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features.Shared.FrozenTransactions
{
    public class FrozenTransactionsModal : ModalParametersBase<Context, Result>
    {
        /// <summary>
        /// Supplied by the modal service from the handler's deserialized context; Message reads its
        /// FrozenTransactionIds.
        /// </summary>
        [Parameter]
        public override required Context Param { get; set; }

        /// <summary>
        /// A new options object is built on each read, so a caller changing its copy affects no one
        /// else. Width steps down from full width to three fifths at the sm breakpoint and one
        /// third at md.
        /// </summary>
        public static ModalOptions DefaultOptions => new()
        {
            Width = "w-full sm:w-3/5 md:w-1/3",
            Padding = "px-4 pt-8 pb-4",
            DisableAutoClose = true
        };

        /// <summary>
        /// Pluralization is requested only when more than one ID is present: with 3 IDs the
        /// condition is true, and with 1 or 0 it is false.
        /// </summary>
        private string Message =>
            $"We detected {Param.FrozenTransactionIds.Count} {"transaction".PluralizeIf(Param.FrozenTransactionIds.Count > 1)} that would change a frozen report.";

        /// <summary>
        /// Dismissing the dialog counts as cancelling, so the handler aborts the import rather than
        /// skipping anything.
        /// </summary>
        public override void OnClose() => SetResult(new Result(FrozenTransactionsResultAction.CancelImport));

        private void CancelImport() =>
            SetResult(new Result(FrozenTransactionsResultAction.CancelImport));

        private void SkipFrozenTransactions() =>
            SetResult(new Result(FrozenTransactionsResultAction.SkipAffectedTransactions));

        /// <summary>
        /// Sequence numbers are fixed literals so Blazor's diffing can match frames between
        /// renders; keep them unique and increasing when editing the markup.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<Modal>(0);
            __builder.AddComponentParameter(1, "HeaderText", "Frozen Report Overlap");
            __builder.AddComponentParameter(2, "HeaderClass", "text-center");
            __builder.AddComponentParameter(3, "BodyClass",
                "w-full flex flex-col justify-center text-left " +
                "text-lg text-gray-700 leading-snug mb-4");
            __builder.AddComponentParameter(4, "FooterClass", "flex-row-reverse justify-center sm:justify-between");
            __builder.AddAttribute(5, "Body", (RenderFragment)((__builder2) =>
            {
                __builder2.OpenElement(6, "p");
                __builder2.AddContent(7, Message);
                // The sentence runs on into the link text added below.
                __builder2.AddContent(8, " If you need these transactions imported, click \"cancel\" and unfreeze your report on the ");
                __builder2.OpenComponent<TextLink>(9);
                __builder2.AddComponentParameter(10, "Href", "/individual/settings/tax");
                __builder2.AddAttribute(11, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.AddContent(12, "tax settings page");
                }));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }));
            __builder.AddAttribute(13, "Footer", (RenderFragment)((__builder2) =>
            {
                // The row is reversed, so the Skip button, added first, appears at the right end.
                __builder2.OpenElement(14, "div");
                __builder2.AddAttribute(15, "class", "flex flex-row-reverse item-center gap-x-4");
                __builder2.OpenComponent<Button>(16);
                __builder2.AddComponentParameter(17, "DisplayType", DorvoVan.UI.Common.Enums.DisplayType.Primary);
                __builder2.AddComponentParameter(18, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Large);
                // Binds SkipFrozenTransactions as the click handler; the mouse event arguments are
                // ignored.
                __builder2.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, SkipFrozenTransactions));
                __builder2.AddAttribute(20, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.AddContent(21, "Skip transactions and continue");
                }));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(22, "\n        ");
                // The Cancel button's wrapper is hidden below the sm breakpoint, so on narrow
                // screens closing the dialog is the only way to cancel. Both routes produce
                // CancelImport.
                __builder2.OpenElement(23, "div");
                __builder2.AddAttribute(24, "class", "hidden sm:block");
                __builder2.OpenComponent<Button>(25);
                __builder2.AddComponentParameter(26, "DisplayType", DorvoVan.UI.Common.Enums.DisplayType.PrimaryOutline);
                __builder2.AddComponentParameter(27, "Size", DorvoVan.UI.Blazor.Components.Enums.Size.Large);
                __builder2.AddComponentParameter(28, "Class", "hidden sm:block");
                __builder2.AddComponentParameter(29, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CancelImport));
                __builder2.AddAttribute(30, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.AddContent(31, "Cancel");
                }));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
        }
    }
}

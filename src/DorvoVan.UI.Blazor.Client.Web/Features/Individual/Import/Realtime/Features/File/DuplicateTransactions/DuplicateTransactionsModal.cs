/*
 * Shows how many transactions in an uploaded file were already imported and lets the user pick one
 * of three actions. Each button, and closing the modal, calls SetResult with a Result holding a
 * DuplicateTransactionsResultAction. Closing and Cancel both give CancelImport, Continue gives
 * Continue, and the primary button gives RemoveDuplicates. DefaultOptions supplies this modal's
 * size and padding.
 */
using DorvoVan.Messaging.TransactionsService.Features.Import.File.DuplicateTransactions;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features.File.DuplicateTransactions;

public class DuplicateTransactionsModal : ModalParametersBase<Context, Result>
{
    /// <summary>
    /// Dismissing the modal maps to CancelImport, the same as the Cancel button, so no import goes
    /// ahead without an explicit choice.
    /// </summary>
    public override void OnClose()
    {
        SetResult(new(DuplicateTransactionsResultAction.CancelImport));
    }

    /// <summary>
    /// Being required, Param must be set when the component is constructed, and Message reads its
    /// DuplicateTransactionIds on every render.
    /// </summary>
    [Parameter]
    public override required Context Param { get; set; }

    private void CancelImport()
    {
        SetResult(new(DuplicateTransactionsResultAction.CancelImport));
    }

    private void ContinueImport()
    {
        SetResult(new(DuplicateTransactionsResultAction.Continue));
    }

    private void RemoveDuplicates()
    {
        SetResult(new(DuplicateTransactionsResultAction.RemoveDuplicates));
    }

    /// <summary>
    /// The word is pluralized only when Count is greater than 1. For example, 3 ids give "We
    /// detected 3 transactions…", while 1 takes the singular branch.
    /// </summary>
    private string Message => $"We detected {Param.DuplicateTransactionIds.Count} {"transaction".PluralizeIf(Param.DuplicateTransactionIds.Count > 1)} that have already been imported.";

    /// <summary>
    /// Declared with new, so it hides the base member rather than overriding it, and callers see
    /// these options only when they read it through this type.
    /// </summary>
    public static new ModalOptions DefaultOptions => new()
    {
        Width = "w-full sm:w-3/5 md:w-1/3",
        Padding = "px-4 pt-8 pb-4",
        DisableAutoClose = true
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Modal>(0);
        builder.AddComponentParameter(1, "HeaderText", "Duplicate Transactions Detected");
        builder.AddComponentParameter(2, "HeaderClass", "text-center");
        builder.AddComponentParameter(3, "BodyClass", "w-full flex flex-col justify-center text-center text-lg text-gray-700 leading-snug mb-4");
        builder.AddComponentParameter(4, "FooterClass", "flex-row-reverse justify-center sm:justify-between");
        builder.AddAttribute(5, "Body", (RenderFragment)(body =>
        {
            body.OpenElement(6, "p");
            body.AddContent(7, Message);
            body.CloseElement();
        }));
        builder.AddAttribute(8, "Footer", (RenderFragment)(footer =>
        {
            // Flex-row-reverse places the first button in the markup, Remove duplicates, at the
            // right, with Continue to its left.
            footer.OpenElement(9, "div");
            footer.AddAttribute(10, "class", "flex flex-row-reverse item-center gap-x-4");

            footer.OpenComponent<Button>(11);
            footer.AddComponentParameter(12, "DisplayType", (DisplayType?)DisplayType.Primary);
            footer.AddComponentParameter(13, "Size", (Size?)Size.Large);
            footer.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RemoveDuplicates));
            footer.AddAttribute(15, "ChildContent", (RenderFragment)(content => content.AddContent(16, "Remove duplicates and continue")));
            footer.CloseComponent();

            footer.OpenComponent<Button>(18);
            footer.AddComponentParameter(19, "DisplayType", (DisplayType?)DisplayType.Secondary);
            footer.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ContinueImport));
            footer.AddAttribute(21, "ChildContent", (RenderFragment)(content => content.AddContent(22, "Continue")));
            footer.CloseComponent();

            footer.CloseElement();

            // The Cancel wrapper is hidden below the sm breakpoint, so on narrow screens only the
            // two continue-type buttons are shown.
            footer.OpenElement(24, "div");
            footer.AddAttribute(25, "class", "hidden sm:block");

            footer.OpenComponent<Button>(26);
            footer.AddComponentParameter(27, "DisplayType", (DisplayType?)DisplayType.Text);
            footer.AddComponentParameter(28, "Size", (Size?)Size.Large);
            footer.AddComponentParameter(29, "Class", "hidden sm:block");
            footer.AddComponentParameter(30, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelImport));
            footer.AddAttribute(31, "ChildContent", (RenderFragment)(content => content.AddContent(32, "Cancel")));
            footer.CloseComponent();

            footer.CloseElement();
        }));
        builder.CloseComponent();
    }
}

/*
 * Shows a "Done!" popup that summarizes one import group: the group returned by Peek on
 * ImportGroups in the Fluxor ImportTokenState. Every count is recomputed from that state on each
 * render by filtering import tokens to that group's Id. The Visible parameter only switches a CSS
 * class, so the markup stays in the page while hidden. "See Import Overview" hides the popup and
 * then opens LastSyncOverviewModal for the group. "Dismiss" clears the group's tokens when a group
 * exists and hides the popup in either case.
 */
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.LastSyncOverviewModal;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.ClearImportTokens;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.UpdateImportOverview;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using static DorvoVan.UI.Blazor.Components.Common.Attributes;
using ImportState = DorvoVan.Messaging.TransactionsService.Enums.ImportState;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components;

public partial class ImportOverviewPopup : StatefulComponent
{
    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Inject] public required IModalService ModalService { get; set; }
    [Inject] public required IState<ImportTokenState> ImportTokenState { get; set; }
    [Parameter] public bool Visible { get; set; }

    /// <summary>
    /// Null when there is no import group. Peek reads without removing, so every render and both
    /// button handlers refer to the same group.
    /// </summary>
    private Guid? ImportGroupId =>
        ImportTokenState.Value.ImportGroups.Any()
            ? ImportTokenState.Value.ImportGroups.Peek().Id
            : null;

    /// <summary>
    /// The HasValue guard means no token matches when there is no group, so the count is 0 rather
    /// than matching tokens whose own group id is empty. Example: a group with three tokens, one in
    /// the Error state, gives 1.
    /// </summary>
    int FailedImportsCount => ImportTokenState.Value.ImportTokens.Values
        .Where(o => ImportGroupId.HasValue && ImportGroupId == o.ImportGroupId)
        .Count(o => o.State == ImportState.Error);

    /// <summary>
    /// Failed tokens are summed too. Example: group tokens carrying 10, 5 and 0 transactions give
    /// 15.
    /// </summary>
    int TransactionCount => ImportTokenState.Value.ImportTokens.Values
        .Where(o => ImportGroupId.HasValue && ImportGroupId == o.ImportGroupId)
        .Sum(o => o.TransactionCount);

    const string BodyClass = "font-normal text-base text-gray-200 mt-2 ml-0.5";
    const string FooterWrapperClass = "flex flex-row-reverse mt-3.5";

    private async Task OpenImportOverview()
    {
        // The popup is hidden before the modal is awaited, so it is not left on screen while the
        // modal is open.
        Dispatcher.Dispatch(new UpdateImportOverviewVisibilityAction(false));

        // The modal gets the Id of the group this popup summarizes.
        await ModalService.Show<LastSyncOverviewModal, LastSyncOverviewModal.Parameters, bool>(
            new LastSyncOverviewModal.Parameters(ImportTokenState.Value.ImportGroups.Peek().Id), LastSyncOverviewModal.DefaultOptions);
    }

    private void Dismiss()
    {
        // With no group there are no tokens to clear, but the popup is still hidden below.
        if (ImportGroupId.HasValue)
        {
            Dispatcher.Dispatch(new ClearImportTokens(ImportGroupId.Value));
        }

        Dispatcher.Dispatch(new UpdateImportOverviewVisibilityAction(false));
    }

    /// <summary>
    /// When Visible is false, "hidden" replaces "flex", so the element stays in the DOM but is not
    /// displayed. Below the md breakpoint it is 80% wide and offset from the start edge. From md
    /// upward it is 21rem wide and pinned to the right.
    /// </summary>
    private string WrapperClass => FadeInAnimation[AnimationDuration.Default]
        + " fixed bottom-8 start-[10%] md:start-auto md:right-8 z-intercom bg-neutral-1100 w-[80%] md:w-[21rem] rounded-md p-4 flex-col "
        + (Visible ? "flex" : "hidden");

    /// <summary>
    /// The render tree is built by hand with fixed sequence numbers. Blazor's diff matches frames
    /// between renders by these numbers, so each must stay unique and tied to its source position
    /// when markup is added or moved.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", WrapperClass);

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "flex flex-col");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "flex items-center");
        builder.OpenComponent<Icon>(6);
        builder.AddComponentParameter(7, "Type", IconType.CheckCircle);
        builder.AddComponentParameter(8, "Size", (Size?)Size.Medium);
        builder.AddComponentParameter(9, "Class", "text-white flex-shrink-0");
        builder.CloseComponent();
        builder.AddMarkupContent(10, "\n            ");
        builder.AddMarkupContent(11, "<span class=\"text-md font-medium text-white ml-1.5\">Done!</span>");
        builder.CloseElement();

        builder.AddMarkupContent(12, "\n        ");
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", BodyClass);
        builder.OpenElement(15, "div");
        // This line is rendered even when the count is 0.
        builder.AddContent(16, TransactionCount);
        builder.AddContent(17, " transactions were imported.");
        builder.CloseElement();

        // The failure line appears only when at least one token in the group failed. A count of 1
        // reads "account", and 2 or more reads "accounts".
        if (FailedImportsCount > 0)
        {
            builder.OpenElement(18, "div");
            builder.AddContent(19, FailedImportsCount);
            builder.AddContent(20, " ");
            builder.AddContent(21, FailedImportsCount > 1 ? "accounts" : "account");
            builder.AddContent(22, " failed to import.");
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(23, "\n    ");
        // flex-row-reverse shows the first button added, the primary one, on the right and the
        // secondary one to its left.
        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", FooterWrapperClass);

        builder.OpenComponent<Button>(26);
        builder.AddComponentParameter(27, "DisplayType", (DisplayType?)DisplayType.Primary);
        // Creating the callback with this as the receiver makes the component re-render after the
        // handler completes.
        builder.AddComponentParameter(28, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenImportOverview));
        builder.AddComponentParameter(29, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(30, "ChildContent", (RenderFragment)(content => content.AddContent(31, "See Import Overview")));
        builder.CloseComponent();

        builder.AddMarkupContent(32, "\n        ");
        builder.OpenComponent<Button>(33);
        builder.AddComponentParameter(34, "DisplayType", (DisplayType?)DisplayType.Secondary);
        builder.AddComponentParameter(35, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Dismiss));
        builder.AddComponentParameter(36, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(37, "Class", "mr-2.5");
        builder.AddComponentParameter(38, "ChildContent", (RenderFragment)(content => content.AddContent(39, "Dismiss")));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }
}

/*
 * Renders the three cells for one import token: account icon and name, a status badge, and a
 * transactions cell. It emits `td` elements but no `tr` of its own. `ImportTokenContextProvider`
 * looks up the token by `ImportTokenId` and passes an `ImportTokenContext` to the row content.
 * Both the badge and the transactions cell branch on the token's `ImportState`. A missing token or
 * an unlisted state falls through to "In Progress". For `CompleteDataPending`, the "Complete Data"
 * link builds an `ImportTokenUpdated` event and hands it to the strategy for that state. `Index`
 * and `LastSyncOverview` affect only tooltip placement.
 */
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.Messaging.TransactionsService.Events;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;
using DorvoVan.UI.Blazor.Components.Common.Badge;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Extensions;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Realtime;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.ImportStatus;

public class ImportStatusRow : StatefulComponent
{
    /// <summary>
    /// Maps an `ImportState` to a handler. It is used only by `HandleCompleteDataClick`.
    /// </summary>
    [Inject]
    public required ITokenEventStrategy TokenEventStrategy { get; set; }
    
    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    /// <summary>
    /// Read only to supply `IndividualId` when building the event on click.
    /// </summary>
    [Inject]
    public required IState<IndividualState> IndividualState { get; set; }

    [Parameter]
    public required Guid ImportTokenId { get; set; }

    /// <summary>
    /// When `Index` is 0 and `LastSyncOverview` is false, tooltips use start-aligned placements
    /// (`BottomStart`, `TopStart`). Every other row, and every row in the overview, uses centered
    /// `Bottom` or `Top`. For example, `Index` 0 in the popup gives `BottomStart`, while `Index` 3
    /// gives `Bottom`.
    /// </summary>
    [Parameter]
    public required int Index { get; set; }

    [Parameter]
    public bool LastSyncOverview { get; set; }

    /// <summary>
    /// Builds an `ImportTokenUpdated` from the current token's id, account, method, version and
    /// message, with the state fixed to `CompleteDataPending`. It then runs the `OnEventReceived`
    /// of the strategy resolved for that same state, passing the dispatcher so the handler can
    /// dispatch actions.
    /// </summary>
    private async Task HandleCompleteDataClick(ImportToken importToken)
    {
        await TokenEventStrategy.Resolve(ImportState.CompleteDataPending).OnEventReceived(
            new ImportTokenUpdated(
                importToken.Id,
                IndividualState.Value.IndividualId,
                importToken.PlatformAccountId,
                importToken.ImportMethod.ToMessagingImportMethod(),
                ImportState.CompleteDataPending,
                importToken.Version,
                importToken.LocalizedMessage),
            Dispatcher);
    }

    /// <summary>
    /// Fallback tooltip text for a failed import whose token carries no `LocalizedMessage`.
    /// </summary>
    private const string FailedTooltipText =
        "We couldn't sync transactions from this account. " +
        "Try to sync it manually from the account page";

    private const string TableColumnBaseClass =
        "py-4 border-b border-gray-200 text-lg";

    private const string TableColumnAccountClass =
        $"text-left w-56 py-4 border-b border-gray-200 text-lg text-gray-950 font-medium";

    private const string TableColumnStatusClass =
        $"text-left py-4 border-b border-gray-200 text-lg font-medium";

    /// <summary>
    /// `hidden md:table-cell` hides the transactions column on narrow screens and shows it as a
    /// table cell from the `md` breakpoint up.
    /// </summary>
    private const string TableColumnTransactionsClass =
        $"hidden md:table-cell text-right py-4 border-b border-gray-200 text-lg text-gray-950 font-regular";

    private const string TableColumnTransactionsContentClass = "align-middle";

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The provider is keyed by `TokenId`. The lambda below is re-run with the resolved
        // context, so every cell reads from `context` rather than from component fields.
        __builder.OpenComponent<ImportTokenContextProvider>(0);
        __builder.AddComponentParameter(1, "TokenId", ImportTokenId);
        __builder.AddAttribute(2, "ChildContent", (RenderFragment<ImportTokenContext>)(context => rowBuilder =>
        {
            rowBuilder.OpenElement(3, "td");
            rowBuilder.AddAttribute(4, "class", TableColumnAccountClass);
            rowBuilder.OpenElement(5, "div");
            rowBuilder.AddAttribute(6, "class", "flex flex-row items-center space-x-2 w-52");

            // The platform icon and its tooltip appear only when the context has an account. The
            // display name below is rendered either way.
            if (context.Account is not null)
            {
                // The tooltip shows the platform name only for accounts that have a parent
                // account. Otherwise the text is null, and the `IsNullOrWhiteSpace` check below
                // disables the tooltip. A missing platform also yields null.
                var text = context.ParentAccount is null
                    ? null
                    : context.Platform?.Name;

                rowBuilder.OpenComponent<Tooltip>(7);
                rowBuilder.AddComponentParameter(8, "Disabled", string.IsNullOrWhiteSpace(text));
                rowBuilder.AddComponentParameter(9, "Content", text);
                rowBuilder.AddComponentParameter(10, "Placement", (Placement?)(!LastSyncOverview && Index == 0 ? Placement.BottomStart : Placement.Bottom));
                rowBuilder.AddComponentParameter(11, "WrapperClass", "pointer-events-auto");
                rowBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(iconBuilder =>
                {
                    iconBuilder.OpenComponent<TransactionPlatformIcon>(13);
                    iconBuilder.AddComponentParameter(14, "TransactionAccount", context.Account);
                    iconBuilder.AddComponentParameter(15, "IconSize", Size.Medium);
                    iconBuilder.CloseComponent();
                }));
                rowBuilder.CloseComponent();
            }

            rowBuilder.OpenElement(16, "div");
            rowBuilder.AddAttribute(17, "class", "text-lg font-medium text-gray-950 truncate");
            rowBuilder.AddContent(18, context.AccountDisplayName);
            rowBuilder.CloseElement();
            rowBuilder.CloseElement();
            rowBuilder.CloseElement();

            rowBuilder.OpenElement(19, "td");
            rowBuilder.AddAttribute(20, "class", TableColumnStatusClass);
            // `?.` makes the switch value null when there is no token. Null, and any state not
            // listed, renders the spinning "In Progress" badge.
            switch (context.ImportToken?.State)
            {
                // Required Data
                case ImportState.CompleteDataPending:
                    rowBuilder.AddContent(21, RenderBadge("Required Data", DisplayType.Important, IconType.FileExcel));
                    break;

                // Cancelled
                case ImportState.CancellationPending:
                    rowBuilder.AddContent(22, RenderBadge("Cancelled", DisplayType.Danger, IconType.CircleXmark));
                    break;

                case ImportState.CancellationCompleted:
                    rowBuilder.AddContent(23, RenderBadge("Abandoned", DisplayType.Danger, IconType.CircleXmark));
                    break;

                // Success
                case ImportState.NoNewData:
                    // "No new data" counts as success but adds a tooltip. If `Platform` is null,
                    // the interpolation inserts an empty string, giving "your  transactions".
                    rowBuilder.OpenComponent<Tooltip>(24);
                    rowBuilder.AddComponentParameter(25, "Placement", (Placement?)(!LastSyncOverview && Index == 0 ? Placement.TopStart : Placement.Top));
                    rowBuilder.AddComponentParameter(26, "Content", $"Looks like your {context.Platform?.Name} transactions are already up to date.");
                    rowBuilder.AddAttribute(27, "ChildContent", (RenderFragment)(badgeBuilder =>
                        badgeBuilder.AddContent(28, RenderBadge("Success", DisplayType.Success, IconType.CircleCheck))));
                    rowBuilder.CloseComponent();
                    break;

                case ImportState.Completed:
                    rowBuilder.AddContent(29, RenderBadge("Success", DisplayType.Success, IconType.CircleCheck));
                    break;

                // Failed
                case ImportState.Failed:
                    rowBuilder.OpenComponent<Tooltip>(30);
                    rowBuilder.AddComponentParameter(31, "Placement", (Placement?)(!LastSyncOverview && Index == 0 ? Placement.TopStart : Placement.Top));
                    // The token's own message wins. `FailedTooltipText` is used only when that
                    // message is null.
                    rowBuilder.AddComponentParameter(32, "Content", context.ImportToken?.LocalizedMessage ?? FailedTooltipText);
                    rowBuilder.AddAttribute(33, "ChildContent", (RenderFragment)(badgeBuilder =>
                        badgeBuilder.AddContent(34, RenderBadge("Failed", DisplayType.Danger, IconType.CircleXmark))));
                    rowBuilder.CloseComponent();
                    break;

                // In Progress
                default:
                    rowBuilder.AddContent(35, RenderBadge("In Progress", DisplayType.Info, IconType.Spinner, true));
                    break;
            }
            rowBuilder.CloseElement();

            rowBuilder.OpenElement(36, "td");
            rowBuilder.AddAttribute(37, "class", TableColumnTransactionsClass);
            // A second switch on the same state fills the transactions cell, so both switches must
            // be kept in step when a state is added.
            switch (context.ImportToken?.State)
            {
                case ImportState.CompleteDataPending:
                    rowBuilder.OpenComponent<TextLink>(38);
                    rowBuilder.AddComponentParameter(39, "Class", TableColumnTransactionsContentClass);
                    // The `!` holds because this case is reached only when `State` is non-null,
                    // which requires `ImportToken` to be non-null.
                    rowBuilder.AddComponentParameter(40, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCompleteDataClick(context.ImportToken!)));
                    rowBuilder.AddAttribute(41, "ChildContent", (RenderFragment)(linkBuilder =>
                        linkBuilder.AddContent(42, "Complete Data")));
                    rowBuilder.CloseComponent();
                    break;

                case ImportState.NoNewData:
                    rowBuilder.OpenElement(43, "span");
                    rowBuilder.AddAttribute(44, "class", "align-middle text-gray-600");
                    // A null `TransactionCount` renders no text. `NoNewData` shows the count in
                    // gray, while `Completed` below uses the plain content class.
                    rowBuilder.AddContent(45, context.ImportToken?.TransactionCount);
                    rowBuilder.CloseElement();
                    break;

                case ImportState.Completed:
                    rowBuilder.OpenElement(46, "span");
                    rowBuilder.AddAttribute(47, "class", TableColumnTransactionsContentClass);
                    rowBuilder.AddContent(48, context.ImportToken?.TransactionCount);
                    rowBuilder.CloseElement();
                    break;

                case ImportState.CancellationCompleted:
                case ImportState.CancellationPending:
                case ImportState.Failed:
                    rowBuilder.OpenElement(49, "span");
                    rowBuilder.AddAttribute(50, "class", TableColumnTransactionsContentClass);
                    rowBuilder.AddContent(51, "-");
                    rowBuilder.CloseElement();
                    break;

                // In-progress and unknown states get an empty `span`, leaving the cell blank.
                default:
                    rowBuilder.OpenElement(52, "span");
                    rowBuilder.CloseElement();
                    break;
            }
            rowBuilder.CloseElement();
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Returns a fragment rather than rendering directly, so it can be nested as child content or
    /// added with `AddContent`. `iconType` goes both to the `Badge` `Icon` parameter and to the
    /// inner `Icon`. `spin` affects only the inner `Icon`. Sequence numbers restart at 0 because
    /// each fragment has its own builder.
    /// </summary>
    internal static RenderFragment RenderBadge(
        string? text,
        DisplayType displayType,
        IconType iconType,
        bool spin = false)
        => badgeBuilder =>
    {
        badgeBuilder.OpenComponent<Badge>(0);
        badgeBuilder.AddComponentParameter(1, "DisplayType", (DisplayType?)displayType);
        badgeBuilder.AddComponentParameter(2, "Size", (Size?)Size.Small);
        badgeBuilder.AddComponentParameter(3, "BorderRadius", (BorderRadius?)BorderRadius.Small);
        badgeBuilder.AddComponentParameter(4, "Icon", (IconType?)iconType);
        badgeBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(contentBuilder =>
        {
            contentBuilder.OpenElement(6, "div");
            contentBuilder.AddAttribute(7, "class", "flex items-center space-x-1");
            contentBuilder.OpenComponent<Icon>(8);
            contentBuilder.AddComponentParameter(9, "Type", iconType);
            contentBuilder.AddComponentParameter(10, "Size", (Size?)Size.Small);
            contentBuilder.AddComponentParameter(11, "Spin", spin);
            contentBuilder.CloseComponent();
            contentBuilder.OpenElement(12, "div");
            contentBuilder.AddContent(13, text);
            contentBuilder.CloseElement();
            contentBuilder.CloseElement();
        }));
        badgeBuilder.CloseComponent();
    };
}

/*
 * Renders the import controls for one account: a history button that opens the import history
 * modal for that account, followed by exactly one of three states. If the account has an import
 * token that is not completed, it shows a spinning button inside a tooltip that cancels the sync.
 * If the accounts state reports its auth status request as loading, it shows a skeleton
 * placeholder. Otherwise it shows the import action bar with the same platform and account. The
 * token is looked up from the import utilities on each access, so each render reflects the current
 * import state.
 */
using System.Collections.Immutable;
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Services;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.ImportPane;

public class AccountManagement : StatefulComponent
{
    [Inject] public required IImportUtils ImportUtils { get; set; }
    [Inject] public required IImportService ImportService { get; set; }
    [Inject] public required IStateLoader<AccountsState> AccountsState { get; set; }
    
    [Parameter] public required Platform Platform { get; set; }
    [Parameter] public required Account Account { get; set; }

    /// <summary>
    /// Not cached: every read calls GetTokenForAccount again, so the render, IsImporting and
    /// CancelSync each do their own lookup.
    /// </summary>
    private ImportToken? Token => ImportUtils.GetTokenForAccount(Account.Id);

    /// <summary>
    /// No token means not importing; a token in any state other than COMPLETED counts as importing.
    /// </summary>
    private bool IsImporting =>
        Token is not null
        && Token.State != ImportState.COMPLETED;

    private async Task OpenImportHistory() => await ImportService.OpenImportHistoryModal(accountId: Account.Id);

    private void CancelSync()
    {
        // Without a token there is no active import to cancel, so the click does nothing.
        if (Token is null)
        {
            return;
        }
        // An account with child accounts cancels every token GetTokensForAccount returns for its
        // id, for example two child imports give a set of two ids. An account without children
        // cancels only its own token's id. The hash set drops duplicate ids before they reach
        // CancelImport.
        var tokenIds = Account.ChildAccountIds.Any()
            ? ImportUtils.GetTokensForAccount(Account.Id).Select(o => o.Id).ToImmutableHashSet()
            : ImmutableHashSet.Create(Token.Id);
        
        ImportService.CancelImport(tokenIds);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed per source position and each branch below uses its own range
        // (9–24, 25–29, 30–32), so the renderer can match frames between renders when the branch
        // changes.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex flex-row gap-x-3 md:gap-x-4 items-center w-full md:w-auto");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "pr-3 md:pr-4 border-r border-gray-300");
        builder.OpenComponent<IconButton>(4);
        builder.AddComponentParameter(5, "Icon", IconType.History);
        builder.AddComponentParameter(6, "Size", (Size?)Size.Medium);
        builder.AddComponentParameter(7, "DisplayType", (DisplayType?)DisplayType.Tertiary);
        builder.AddComponentParameter(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenImportHistory));
        builder.CloseComponent();
        builder.CloseElement();

        // Importing is checked first, so an active import hides the skeleton even while auth
        // status is still loading.
        if (IsImporting)
        {
            builder.OpenComponent<Tooltip>(9);
            builder.AddComponentParameter(10, "Content", "Cancel Synchronize");
            builder.AddComponentParameter(11, "Placement", (Placement?)Placement.Bottom);
            // The tooltip's ChildContent is a RenderFragment written with its own builder, and the
            // button's content is nested inside it the same way.
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(tooltipBuilder =>
            {
                tooltipBuilder.OpenComponent<Button>(13);
                tooltipBuilder.AddComponentParameter(14, "Size", (Size?)Size.Medium);
                tooltipBuilder.AddComponentParameter(15, "DisplayType", (DisplayType?)DisplayType.Tertiary);
                tooltipBuilder.AddComponentParameter(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelSync));
                tooltipBuilder.AddAttribute(17, "ChildContent", (RenderFragment)(buttonBuilder =>
                {
                    buttonBuilder.OpenComponent<Icon>(18);
                    buttonBuilder.AddComponentParameter(19, "Type", IconType.Spinner);
                    buttonBuilder.AddComponentParameter(20, "Size", (Size?)Size.Small);
                    buttonBuilder.AddComponentParameter(21, "Spin", true);
                    buttonBuilder.AddComponentParameter(22, "Fill", Fill.Solid);
                    buttonBuilder.AddComponentParameter(23, "Class", "text-gray-700 mr-2");
                    buttonBuilder.CloseComponent();
                    // The surrounding newlines and spaces are emitted verbatim as markup after the
                    // spinner icon.
                    buttonBuilder.AddMarkupContent(24, "\n                Importing Your Transactions...\n            ");
                }));
                tooltipBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
        else if (AccountsState.Value.AuthStatusRequestLoadingValue == LoadingValue.Loading)
        {
            // Occupies a fixed h-8 by w-24 box, so the row keeps roughly its size until the action
            // bar can be rendered.
            builder.OpenComponent<Skeleton>(25);
            builder.AddComponentParameter(26, "SkeletonType", SkeletonType.Rectangle);
            builder.AddComponentParameter(27, "Height", "h-8");
            builder.AddComponentParameter(28, "Width", "w-24");
            builder.AddComponentParameter(29, "Class", "rounded");
            builder.CloseComponent();
        }
        else
        {
            // Receives the same Platform and Account parameters this component was given.
            builder.OpenComponent<ImportActionsButtonBar>(30);
            builder.AddComponentParameter(31, "Platform", Platform);
            builder.AddComponentParameter(32, "Account", Account);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }
}

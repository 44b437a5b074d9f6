/*
 * Shows one transaction base's identifier with a copy button and, when one can be resolved, a link
 * to a blockchain explorer. The explorer link comes from a chain of computed properties. It finds
 * the platform account for the base, maps it to a platform, looks up that platform's base URL and
 * appends the blockchain transaction id. The account comes from the transaction store when the
 * base is known there. Otherwise it comes from the stash mapping held in the parent transaction's
 * details. Every step yields null when its lookup fails, and the link is then omitted.
 */
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Services;
using Fluxor;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionSummary;

public class TransactionIdentifierDisplay : ComponentBase
{
    [Inject] public required IJSRuntimeService JSRuntime { get; set; }
    [Inject] public required ISnackbarService SnackbarService { get; set; }
    [Inject] public required IStateUtils StateUtils { get; set; }
    [Inject] public required IState<TransactionDetailsState> TransactionDetailsState { get; set; }

    [CascadingParameter(Name = "Transaction")]
    public required Transaction Transaction { get; set; }

    [Parameter]
    public required TransactionBase TransactionBase { get; set; }

    /// <summary>
    /// Resolves the account for a base that exists only as a stashed transaction. It first finds
    /// the stash entry whose nested transaction has this base's Id. It then reads the parent
    /// transaction's details and maps that stash entry's Id to an account.
    /// </summary>
    private Guid? StashedPlatformAccountId
    {
        get
        {
            var stashedTransactionId = Transaction.StashedTransactions?.Where(tx => tx is
                {
                    Transaction: not null
                })
                .Where(tx => tx.Transaction?.Id == TransactionBase.Id)
                .Select(tx => (long?)tx.Id)
                .FirstOrDefault();

            // Any missing piece ends the lookup with null: no matching stash entry, no details for
            // the parent transaction, or no stash-to-account map.
            if (stashedTransactionId is null ||
                !TransactionDetailsState.Value.TransactionDetails.TryGetValue(Transaction.Id, out var details) ||
                details.StashedTransactionPlatformAccountMap is null)
            {
                return null;
            }

            if (details.StashedTransactionPlatformAccountMap.TryGetValue((long)stashedTransactionId, out var aid))
            {
                return aid;
            }

            return null;
        }
    }

    /// <summary>
    /// A base found in TransactionsById uses its first platform account and never falls back to the
    /// stash lookup, even if that list is null.
    /// </summary>
    private Guid? AccountId =>
        TransactionDetailsState.Value.TransactionsById.TryGetValue(TransactionBase.Id, out var tx)
            ? tx.PlatformAccountIds?.FirstOrDefault()
            : StashedPlatformAccountId;

    private Platform? TransactionPlatform =>
        AccountId is not null
            ? StateUtils.GetPlatformForAccount((Guid)AccountId)
            : null;

    private string? BlockchainExplorerBaseUrl =>
        TransactionPlatform is not null && Constants.BlockchainExplorerLinks.TryGetValue(TransactionPlatform.Id, out var url)
            ? url
            : null;

    /// <summary>
    /// The explorer base and the blockchain id are joined directly with no separator, so the
    /// configured base must already end where the id belongs.
    /// </summary>
    private string? BlockchainExplorerUrl =>
        BlockchainExplorerBaseUrl is not null && TransactionBase.BlockchainTransactionId is not null
            ? BlockchainExplorerBaseUrl + TransactionBase.BlockchainTransactionId
            : null;

    /// <summary>
    /// Copies the full TransactionId, not the shortened text shown on screen. The notice is added
    /// only after the clipboard call completes, and nothing happens for a null or empty identifier.
    /// </summary>
    private async Task HandleCopyToClipboard()
    {
        if (string.IsNullOrEmpty(TransactionBase.TransactionId))
        {
            return;
        }
        
        await JSRuntime.CopyToClipboard(TransactionBase.TransactionId);
        
        SnackbarService.Add("Transaction ID Copied", DisplayType.Info, true);
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "flex items-center gap-x-2.5");
        
        __builder.OpenElement(2, "div");
        __builder.AddAttribute(3, "class", "text-gray-900 md:text-gray-800");
        // Displays the shortened form; the copy button supplies the full identifier.
        __builder.AddContent(4, TransactionBase.ShortenedTransactionId);
        __builder.CloseElement();
        
        __builder.AddMarkupContent(5, "\n    ");
        
        __builder.OpenComponent<IconButton>(6);
        __builder.AddComponentParameter(7, "DisableBackground", true);
        __builder.AddComponentParameter(8, "DisplayType", DisplayType.Primary);
        __builder.AddComponentParameter(9, "Icon", IconType.Copy);
        __builder.AddComponentParameter(10, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCopyToClipboard));
        __builder.AddComponentParameter(11, "Size", Size.Tiny);
        __builder.CloseComponent();
        
        // Each read of BlockchainExplorerUrl reruns the whole lookup chain, here and again for the
        // Href below.
        if (BlockchainExplorerUrl != null)
        {
            __builder.OpenComponent<TextLink>(12);
            __builder.AddComponentParameter(13, "Href", BlockchainExplorerUrl);
            // Target.Blank opens the explorer in a new tab, which matches the OpenInNewTab icon
            // used as the link content.
            __builder.AddComponentParameter(14, "Target", Target.Blank);
            
            __builder.AddAttribute(15, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<IconButton>(16);
                __builder2.AddComponentParameter(17, "Icon", IconType.OpenInNewTab);
                __builder2.AddComponentParameter(18, "Size", Size.Tiny);
                __builder2.AddComponentParameter(19, "DisplayType", DisplayType.Primary);
                __builder2.AddComponentParameter(20, "DisableBackground", true);
                __builder2.CloseComponent();
            }));
        
            __builder.CloseComponent();
        }
        
        __builder.CloseElement();
    }
}

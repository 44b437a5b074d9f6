/*
 * Draws a round platform icon for a transaction's account, with small badge icons above and to the
 * right of it when there is something extra to show. The main icon comes from the parent account's
 * platform when the account has a parent that is present in the accounts state. Otherwise it comes
 * from the transaction account's own platform. The badges are the sub-account's own platform icon,
 * shown only when a parent was resolved, and the protocol icon, shown only when the protocol has
 * an entry in the icon table. All values are recomputed from injected state on each render.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Services;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DorvoVan.Blockchain.Protocols;
using DorvoVan.UI.Blazor.Components.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;

public class TransactionPlatformIcon : StatefulComponent
{
    [Inject]
    public required IState<AccountsState> AccountsState { get; set; }

    [Inject]
    public required IStateUtils StateUtils { get; set; }

    [Parameter]
    public required Account TransactionAccount { get; set; }

    [Parameter]
    public Protocol? Protocol { get; set; }

    [Parameter]
    public Size IconSize { get; set; } = Size.M;

    /// <summary>
    /// Resolves to null both when the account has no parent id and when that id is not yet a key in
    /// the accounts dictionary, so a missing parent degrades to showing the account itself.
    /// </summary>
    private Account? ParentAccount =>
        TransactionAccount.ParentAccountId is null
            ? null
            : AccountsState.Value.Accounts.TryGetValue(TransactionAccount.ParentAccountId.Value, out var parent)
                ? parent
                : null;

    private Account MainDisplayAccount => ParentAccount ?? TransactionAccount;

    private Platform? Platform => StateUtils.GetPlatformForAccount(MainDisplayAccount.Id);

    /// <summary>
    /// Only set when a parent was found; in that case the main icon is the parent's platform and
    /// this one becomes a badge, so the same platform is not drawn twice.
    /// </summary>
    private Platform? ChildPlatform => ParentAccount is null
        ? null
        : StateUtils.GetPlatformForAccount(TransactionAccount.Id);

    private string? ChildAccountPlatformIconUrl => ChildPlatform?.IconUrl;

    private bool HasSecondaryIcons => !string.IsNullOrEmpty(IconUrl) || !string.IsNullOrEmpty(ChildAccountPlatformIconUrl);

    /// <summary>
    /// A protocol with no entry in the icon table yields null, which suppresses its badge rather
    /// than rendering a broken image.
    /// </summary>
    private string? IconUrl => Protocol is not null && Constants.ProtocolIconUrls.ContainsKey(Protocol.Value)
        ? Constants.ProtocolIconUrls[Protocol.Value]
        : null;

    private string IconClasses => $"relative {IconBackgroundClasses} rounded-full {IconSizeClass}";

    /// <summary>
    /// The trailing space keeps the interpolated class list separated. A platform with Id 1001 gets
    /// no gray backdrop.
    /// </summary>
    private string IconBackgroundClasses => Platform?.Id == 1001 ? "" : "bg-gray-200 ";

    private string IconImageClasses => $"absolute rounded-full {IconSizeClass}";

    /// <summary>
    /// Only Size.L enlarges the icon (w-6 and w-4 badges). The default Size.M and every other size
    /// use w-5 and w-3.5.
    /// </summary>
    private string IconSizeClass => IconSize == Size.L ? "w-6 h-6" : "w-5 h-5";

    private string SecondaryIconClass => $"rounded-full border border-white bg-gray-100 flex-shrink-0 {SecondaryIconSizeClass}";

    private string SecondaryIconSizeClass => IconSize == Size.L ? "w-4 h-4" : "w-3.5 h-3.5";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", IconClasses);

        builder.OpenElement(2, "img");
        builder.AddAttribute(3, "class", IconImageClasses);
        // The main image is always emitted; with no resolved platform its src is null.
        builder.AddAttribute(4, "src", Platform?.IconUrl);
        builder.AddAttribute(5, "alt");
        builder.CloseElement();

        // Skips the absolutely positioned badge row entirely when neither badge URL is non-empty.
        if (HasSecondaryIcons)
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "absolute w-full flex flex-shrink-0 items-center left-3 -top-1.5 -space-x-1.5");

            var childIconUrl = ChildAccountPlatformIconUrl;
            if (!string.IsNullOrEmpty(childIconUrl))
            {
                // The child badge starts at sequence 8 and the protocol badge at 12. Each call
                // consumes four numbers, so the two ranges (8–11, 12–15) never overlap and diffing
                // stays stable whichever badges appear.
                AddSecondaryIcon(builder, 8, childIconUrl);
            }

            var protocolIconUrl = IconUrl;
            if (!string.IsNullOrEmpty(protocolIconUrl))
            {
                AddSecondaryIcon(builder, 12, protocolIconUrl);
            }

            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Uses sequence through sequence+3, so callers must leave a gap of at least four between
    /// starting numbers.
    /// </summary>
    private void AddSecondaryIcon(RenderTreeBuilder builder, int sequence, string url)
    {
        builder.OpenElement(sequence, "img");
        builder.AddAttribute(sequence + 1, "src", url);
        builder.AddAttribute(sequence + 2, "class", SecondaryIconClass);
        builder.AddAttribute(sequence + 3, "alt");
        builder.CloseElement();
    }
}

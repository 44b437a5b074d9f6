/*
 * Keeps an ImportTokenContext for one token id, built from three Fluxor states, and renders
 * ChildContent with it. Changes to ImportTokenState refresh the token. Changes to accounts or
 * platforms go to one handler, which looks up the token's account, that account's parent and its
 * platform. A re-render happens only when the rebuilt context differs from the previous one.
 * Dispose removes all three subscriptions.
 */
using Fluxor;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Services;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.ImportStatus;

public class ImportTokenContextProvider : ComponentBase, IDisposable
{
    private ImportTokenContext _context = default!;

    [Inject] public required IState<ImportTokenState> ImportTokenState { get; set; }

    [Inject] public required IStateUtils StateUtils { get; set; }

    [Inject] public required IState<AccountsState> AccountsState { get; set; }

    [Inject] public required IState<PlatformsState> PlatformsState { get; set; }

    [Parameter] public required Guid TokenId { get; set; }

    [Parameter] public required RenderFragment<ImportTokenContext> ChildContent { get; set; }

    protected override void OnInitialized()
    {
        // The context is created before subscribing, so the handlers never read the default null.
        _context = new ImportTokenContext();
        base.OnInitialized();
        ImportTokenState.StateChanged += UpdateImportTokenStateContext;
        AccountsState.StateChanged += UpdateAccountsStateContext;
        PlatformsState.StateChanged += UpdateAccountsStateContext;

        // The token must be loaded first because the account lookup reads _context.ImportToken; in
        // the reverse order Account would stay empty until the next accounts or platforms change.
        UpdateImportTokenStateContext(null, EventArgs.Empty);
        UpdateAccountsStateContext(null, EventArgs.Empty);
    }

    private void UpdateImportTokenStateContext(object? sender, EventArgs e)
    {
        var prevContext = _context;

        if (ImportTokenState.Value.ImportTokens.TryGetValue(TokenId, out var outToken))
        {
            // If the token is missing, the earlier ImportToken is kept rather than cleared.
            _context = _context with { ImportToken = outToken };
        }

        InvokeStateHasChanged(prevContext, _context);
    }

    private void UpdateAccountsStateContext(object? sender, EventArgs e)
    {
        var prevContext = _context;

        if (_context.ImportToken?.PlatformAccountId is not null &&
            AccountsState.Value.Accounts.TryGetValue(_context.ImportToken.PlatformAccountId, out var outAccount))
        {
            _context = _context with { Account = outAccount };

            // ParentAccountId is looked up in the same accounts dictionary; outSubAccount holds
            // that parent.
            if (outAccount.ParentAccountId is not null &&
                AccountsState.Value.Accounts.TryGetValue(outAccount.ParentAccountId.Value, out var outSubAccount))
            {
                _context = _context with { ParentAccount = outSubAccount };
            }

            // The platform comes from the account's PlatformId, so a platform can only be set once
            // the account is found.
            if (PlatformsState.Value.Platforms.TryGetValue(outAccount.PlatformId, out var outPlatform))
            {
                _context = _context with { Platform = outPlatform };
            }
        }

        InvokeStateHasChanged(prevContext, _context);
    }

    private void InvokeStateHasChanged(ImportTokenContext c1, ImportTokenContext c2)
    {
        // The context is updated with with-expressions, so this comparison is by value. Lookups
        // that return the same objects skip the re-render.
        if (c1.Equals(c2))
        {
            return;
        }

        StateHasChanged();
    }

    public void Dispose()
    {
        ImportTokenState.StateChanged -= UpdateImportTokenStateContext;
        AccountsState.StateChanged -= UpdateAccountsStateContext;
        PlatformsState.StateChanged -= UpdateAccountsStateContext;

        GC.SuppressFinalize(this);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddContent(0, ChildContent(_context));
    }
}

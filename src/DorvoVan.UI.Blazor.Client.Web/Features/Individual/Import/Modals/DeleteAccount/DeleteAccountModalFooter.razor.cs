/*
 * Renders the footer of an account-deletion modal with a Close button and a Delete button, built
 * by hand in BuildRenderTree. It reads the account and any matching deletion operation from the
 * injected accounts state on each access. Clicking Delete dispatches a delete request through
 * Fluxor. After every render it calls OnCancel to close the modal once the account is gone from
 * state or its deletion operation reports completion.
 */
using System;
using System.Linq;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteAccount;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.DeleteAccount;

public class DeleteAccountModalFooter : StatefulComponent
{
    [Inject]
    public required IStateLoader<AccountsState> AccountsState { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Parameter]
    public Guid AccountId { get; set; }

    [Parameter]
    public required Action OnCancel { get; set; }

    /// <summary>
    /// Null when AccountId is not a key in the Accounts dictionary. Otherwise the account is looked
    /// up again on each access, so every render sees the current store.
    /// </summary>
    private Account? Account => 
        !this.AccountsState.Value.Accounts
            .ContainsKey(this.AccountId) ? null 
            : this.AccountsState.Value.Accounts[this.AccountId];

    /// <summary>
    /// Takes the first deletion operation whose AccountId matches, or null when there is none.
    /// </summary>
    private AccountDeletionOperation? AccountDeletionOperation =>
        this.AccountsState.Value
            .AccountDeletionOperations
            .Values.FirstOrDefault(x => x.AccountId == this.AccountId);
    
    /// <summary>
    /// True only while the account's LoadingValue is Loading. A missing account gives false.
    /// </summary>
    private bool DeletionInProgress => 
        this.Account?.LoadingValue == LoadingValue.Loading;

    /// <summary>
    /// Only dispatches the request; progress comes back through state changes, not through a return
    /// value.
    /// </summary>
    private void StartAccountDeletion() =>
        this.Dispatcher.Dispatch(
            new DeleteAccountActionRequest { Id = this.AccountId });
    
    /// <summary>
    /// Runs after every render, including the first, so a modal opened for an account already
    /// absent from state closes at once.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);

        // If we have already deleted the account, then we need to close the modal.
        if (this.Account is null || 
            this.AccountDeletionOperation?.Completed == true) this.OnCancel();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers 0 to 21 are fixed per call site, and Blazor's diffing matches output by
        // them, so they must stay constant and unique.
        builder.OpenComponent<Button>(0);
        builder.AddComponentParameter(1, "DisplayType", (DisplayType?)DisplayType.Secondary);
        builder.AddComponentParameter(2, "Size", (Size?)Size.Medium);
        builder.AddComponentParameter(3, "OnClick",
            EventCallback.Factory.Create<MouseEventArgs>(this, this.OnCancel));
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
            content.AddContent(5, "Close")));
        builder.CloseComponent();
        builder.AddMarkupContent(6, "\n");
        builder.OpenComponent<Button>(7);
        builder.AddComponentParameter(8, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(9, "Size", (Size?)Size.Medium);
        // Disabling the button while the account is loading blocks repeat delete requests.
        builder.AddComponentParameter(10, "Disabled", this.DeletionInProgress);
        builder.AddComponentParameter(11, "OnClick",
            EventCallback.Factory.Create<MouseEventArgs>(this, this.StartAccountDeletion));
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(content =>
        {
            // While deleting, the button shows text and a spinning icon, and the return skips the
            // plain Delete label.
            if (this.DeletionInProgress)
            {
                content.OpenElement(13, "span");
                content.AddContent(14, "Deleting account ");
                content.OpenComponent<Icon>(15);
                content.AddComponentParameter(16, "Type", IconType.Spinner);
                content.AddComponentParameter(17, "Size", (Size?)Size.Small);
                content.AddComponentParameter(18, "Spin", true);
                content.AddComponentParameter(19, "Fill", Fill.CurrentColor);
                content.AddComponentParameter(20, "Class", "text-gray-700 ml-2");
                content.CloseComponent();
                content.CloseElement();
                return;
            }

            content.AddMarkupContent(21, "<span>Delete</span>");
        }));
        builder.CloseComponent();
    }
}

/// <summary>
/// Positional record carrying a single account id.
/// </summary>
public record Parameters(Guid AccountId);

/*
 * Shows a confirmation modal before an account is deleted. It looks up the account in the injected
 * accounts state using the Guid in Param and shows the account's name in the header. The footer is
 * handled by DeleteAccountModalFooter, which gets the same account id and a Cancel callback. Both
 * Cancel and OnClose finish the modal with a false result through SetResult.
 */
using System;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ModalComponent = DorvoVan.UI.Blazor.Components.Common.Modal.Modal;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.DeleteAccount;

public class DeleteAccountModal : ModalParametersBase<DeleteAccountModal.Parameters, bool>
{
    [Inject]
    public IStateLoader<AccountsState> AccountsState { get; set; }

    [Parameter] public override Parameters Param { get; set; }

    private Guid AccountId => Param.AccountId;
    /// <summary>
    /// Returns null when the id is not a key in the state's Accounts map, so a missing account
    /// never throws here.
    /// </summary>
    private Account? Account => AccountsState.Value.Accounts.TryGetValue(AccountId, out var account) ? account : null;
    /// <summary>
    /// Falls back to the literal "Account", so the header reads "Delete Account" when the lookup
    /// fails.
    /// </summary>
    private string AccountName => Account?.Name ?? "Account";

    private void Cancel() => SetResult(false);

    public record Parameters(Guid AccountId);
    public override void OnClose() => SetResult(false);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ModalComponent>(0);
        builder.AddComponentParameter(1, "HeaderClass", "text-center");
        builder.AddComponentParameter(2, "BodyClass", "w-full flex flex-col justify-center text-center text-lg text-gray-700 leading-snug mb-2");
        builder.AddComponentParameter(3, "FooterClass", "flex justify-center mt-2 gap-x-4");
        // The header builds "Delete " plus the name from two content frames. For an account named
        // Savings, it reads "Delete Savings".
        builder.AddAttribute(4, "Header", (RenderFragment)(header =>
        {
            header.OpenElement(5, "h1");
            header.AddContent(6, "Delete ");
            header.AddContent(7, AccountName);
            header.CloseElement();
        }));
        builder.AddAttribute(8, "Body", (RenderFragment)(body =>
        {
            // AddMarkupContent inserts raw HTML, so the <br> renders as a line break rather than
            // as text.
            body.AddMarkupContent(9, "<p>Are you sure you want to delete this account <br> and all its transaction data?</p>");
        }));
        builder.AddAttribute(10, "Footer", (RenderFragment)(footer =>
        {
            // Deletion itself is left to the footer component. This modal only passes it the id
            // and a way to cancel.
            footer.OpenComponent<DeleteAccountModalFooter>(11);
            footer.AddComponentParameter(12, "AccountId", Param.AccountId);
            footer.AddComponentParameter(13, "OnCancel", new Action(Cancel));
            footer.CloseComponent();
        }));
        builder.CloseComponent();
    }
}

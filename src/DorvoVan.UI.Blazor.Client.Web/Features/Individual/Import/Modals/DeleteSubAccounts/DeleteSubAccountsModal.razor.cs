/*
 * Provides a modal shell titled "Disconnect" plus the account name from Param. Its body hosts
 * DeleteSubAccountsForm, which receives this modal's own Param and a callback that closes the
 * modal. OnClose finishes with a false result. DefaultOptions carries responsive width classes for
 * callers that open this modal.
 */
using System;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ModalComponent = DorvoVan.UI.Blazor.Components.Common.Modal.Modal;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.DeleteSubAccounts;

public class DeleteSubAccountsModal : ModalParametersBase<DeleteSubAccountsModal.Parameters, bool>
{
    [Parameter] public override Parameters Param { get; set; } = default!;

    public static readonly ModalOptions DefaultOptions = new()
    {
        Width = "w-5/6 sm:w-1/2 md:w-3/5 lg:w-1/3"
    };

    /// <summary>
    /// AccountName is shown as given and is not looked up from state. AccountId is used by the form
    /// to find the account.
    /// </summary>
    public record Parameters(Guid AccountId, string AccountName);

    public override void OnClose() => SetResult(false);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ModalComponent>(0);
        builder.AddAttribute(1, "Header", (RenderFragment)(header =>
        {
            header.AddContent(2, "Disconnect ");
            header.AddContent(3, Param.AccountName);
        }));
        builder.AddAttribute(4, "Body", (RenderFragment)(body =>
        {
            body.OpenComponent<DeleteSubAccountsForm>(5);
            body.AddComponentParameter(6, "Param", Param);
            // The form uses this one callback both for Cancel and for completing a delete, so
            // either path closes the modal through the base Close.
            body.AddComponentParameter(7, "OnSaved", new Action(() => Close()));
            body.CloseComponent();
        }));
        builder.CloseComponent();
    }
}

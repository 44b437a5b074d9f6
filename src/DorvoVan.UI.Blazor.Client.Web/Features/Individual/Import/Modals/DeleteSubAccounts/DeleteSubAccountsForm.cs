/*
 * Holds the body of the "disconnect sub-accounts" form. When it starts, it builds one checkbox row
 * for each child account id of the parent account found in accounts state, plus an "All addresses"
 * checkbox that stays in step with the rows. The ticked ids are sent, together with the parent id,
 * to ImportService.DeleteSubAccount along with the OnSaved callback. The Cancel button calls
 * OnSaved directly. While the parent account's LoadingValue is Loading, the delete button is
 * disabled and shows a spinner.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Services;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.DeleteSubAccounts;

public class DeleteSubAccountsForm : ComponentBase
{
    [Inject]
    public IStateLoader<AccountsState> AccountsState { get; set; }
    [Inject]
    public IStateUtils StateUtils { get; set; }
    [Inject]
    public IImportService ImportService { get; set; }

    [Parameter]
    public required DeleteSubAccountsModal.Parameters Param { get; set; }
    [Parameter]
    public required Action OnSaved { get; set; }

    /// <summary>
    /// Shared mutable state for the toggle handlers and the render tree. It is only assigned in
    /// OnInitialized, and only when the parent account exists.
    /// </summary>
    private FormModel _model;

    private Guid AccountId => Param.AccountId;
    private Account? Account => AccountsState.Value.Accounts.TryGetValue(AccountId, out var account) ? account : null;
    /// <summary>
    /// Uses the parent account's loading state, not any per-sub-account state, to decide whether a
    /// delete is in progress.
    /// </summary>
    private bool SubAccountsDeleting => Account?.LoadingValue == LoadingValue.Loading;

    /// <summary>
    /// Starts with the platform's name and icon for the account. If a non-null credentials entry
    /// exists for the account, the label becomes the BlockchainAddress token value followed by the
    /// platform name in parentheses, for example "ADDR (PlatformName)". If no such token exists,
    /// the label becomes " (PlatformName)". If no platform is found, the label stays null.
    /// </summary>
    private (string, string?) GetAccountDisplayInfo(Guid accountId)
    {
        var platform = StateUtils.GetPlatformForAccount(accountId);
        var label = platform?.Name;
        string? iconUrl = platform?.IconUrl;

        if (AccountsState.Value.CredentialsByAccount.TryGetValue(accountId, out var walletStateResource) && walletStateResource is not null)
        {
            var walletKey = walletStateResource.Value?.CredentialTokens
                .FirstOrDefault(token => token.Key == CredentialTokenKeys.BlockchainAddress.ToDescriptionString())?.Value;

            label = $"{walletKey} ({platform?.Name})";
            iconUrl = platform?.IconUrl;
        }

        return (label, iconUrl);
    }

    /// <summary>
    /// Flips the select-all flag and copies it onto every row. Ticking it selects all rows, and
    /// unticking it clears all rows.
    /// </summary>
    private void ToggleSelectAll()
    {
        _model.DeleteAll = !_model.DeleteAll;

        foreach (var ele in _model.SubAccounts)
        {
            ele.ShouldDelete = _model.DeleteAll;
        }
    }

    /// <summary>
    /// Ignores an out-of-range index. Otherwise it flips that row, clears DeleteAll, and sets
    /// DeleteAll again only if every row is now ticked. For example, with three rows where two are
    /// ticked, ticking the third sets DeleteAll to true. Unticking any row clears it.
    /// </summary>
    private void ToggleSelectElement(int index)
    {
        if (index < 0 || index >= _model.SubAccounts.Count) return;
        var account = _model.SubAccounts[index];
        account.ShouldDelete = !account.ShouldDelete;

        if (_model.DeleteAll)
        {
            _model.DeleteAll = false;
        }

        if (_model.SubAccounts.All(x => x.ShouldDelete))
        {
            _model.DeleteAll = true;
        }
    }

    private async Task DeleteSelectedAccounts()
    {
        // Keeps only the ticked rows, in list order. If nothing is ticked, the list is empty.
        var subAccountIds = _model.SubAccounts.Where(ele => ele.ShouldDelete).Select(ele => ele.AccountId).ToImmutableList();

        await ImportService.DeleteSubAccount(AccountId, subAccountIds, OnSaved);
    }

    /// <summary>
    /// Takes a snapshot of the child ids once. Rows do not follow later changes to ChildAccountIds.
    /// </summary>
    protected override void OnInitialized()
    {
        base.OnInitialized();
        // Leaves _model unassigned when the parent account is not in state.
        if (Account is null) return;
        _model = new FormModel()
        {
            SubAccounts = Account.ChildAccountIds.Select(accountId => new FormModel.Account { AccountId = accountId })
                .ToList()
        };
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "w-full flex flex-col");

        builder.OpenComponent<EditForm>(2);
        builder.AddComponentParameter(3, "Model", _model);
        // EditForm's ChildContent is a RenderFragment<EditContext>. The context parameter is not
        // used here.
        builder.AddAttribute(4, "ChildContent", (RenderFragment<EditContext>)(context => content =>
        {
            content.OpenElement(5, "div");
            content.AddAttribute(6, "class", "max-h-64 overflow-y-scroll px-4 mt-4 pt-2 flex flex-col gap-y-3");

            content.OpenComponent<Checkbox>(7);
            content.AddComponentParameter(8, "Value", _model.DeleteAll);
            content.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<bool>(this, ToggleSelectAll));
            content.AddComponentParameter(10, "ValueExpression", (Expression<Func<bool>>)(() => _model.DeleteAll));
            content.AddComponentParameter(11, "Label", "All addresses");
            content.CloseComponent();

            // Pairs each row with its position. Each iteration gets its own index and element, so
            // every callback toggles its own row.
            foreach (var (index, subAccountElement) in _model.SubAccounts.Select((item, i) => (i, item)))
            {
                var (label, iconUrl) = GetAccountDisplayInfo(subAccountElement.AccountId);

                content.OpenComponent<Checkbox>(12);
                content.AddComponentParameter(13, "Value", subAccountElement.ShouldDelete);
                // The new value passed by the checkbox is ignored. The handler flips the model,
                // and the model then drives the displayed Value.
                content.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<bool>(this, () => ToggleSelectElement(index)));
                content.AddComponentParameter(15, "ValueExpression", (Expression<Func<bool>>)(() => subAccountElement.ShouldDelete));
                content.AddComponentParameter(16, "Label", label);
                content.AddComponentParameter(17, "LabelIconUrl", iconUrl);
                content.CloseComponent();
            }

            content.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "flex justify-end mt-8 gap-x-4");

        builder.OpenComponent<Button>(21);
        builder.AddComponentParameter(22, "DisplayType", (DisplayType?)DisplayType.Secondary);
        builder.AddComponentParameter(23, "Size", (Size?)Size.Md);
        // Cancel simply runs OnSaved. In DeleteSubAccountsModal, OnSaved closes the modal.
        builder.AddComponentParameter(24, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSaved));
        builder.AddAttribute(25, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(26, "Cancel")));
        builder.CloseComponent();

        // The trash icon appears only when idle. While deleting, the spinner is drawn inside the
        // button content instead.
        IconType? prefixIcon = SubAccountsDeleting ? null : IconType.Trash;

        builder.OpenComponent<Button>(28);
        builder.AddComponentParameter(29, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(30, "Size", (Size?)Size.Md);
        builder.AddComponentParameter(31, "PrefixIcon", prefixIcon);
        builder.AddComponentParameter(32, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteSelectedAccounts));
        builder.AddComponentParameter(33, "Disabled", SubAccountsDeleting);
        builder.AddAttribute(34, "ChildContent", (RenderFragment)(content =>
        {
            // Replaces the "Disconnect" label with "Deleting accounts" and a spinning icon. The
            // early return skips the label.
            if (SubAccountsDeleting)
            {
                content.OpenElement(35, "span");
                content.AddContent(36, "Deleting accounts ");
                content.OpenComponent<Icon>(37);
                content.AddComponentParameter(38, "Type", IconType.Spinner);
                content.AddComponentParameter(39, "Size", (Size?)Size.Sm);
                content.AddComponentParameter(40, "Spin", true);
                content.AddComponentParameter(41, "Fill", Fill.Current);
                content.AddComponentParameter(42, "Class", "text-gray-700 ml-2");
                content.CloseComponent();
                content.CloseElement();
                return;
            }

            content.AddMarkupContent(43, "<span>Disconnect</span>");
        }));
        builder.CloseComponent();

        // Closes the button row div.
        builder.CloseElement();
        // Closes the outer div opened at the top of the render tree.
        builder.CloseElement();
    }
    
    private class FormModel
    {
        public bool DeleteAll { get; set; }
        public IList<Account> SubAccounts { get; set; } = new List<Account>();

        public class Account
        {
            public bool ShouldDelete { get; set; }
            public Guid AccountId { get; set; }
        }
    }
}

/*
 * Mobile transaction action menu logic. Edit, delete, notes and tax-settings navigation each close
 * the surrounding modal before they act. The classifier popover is placed next to the "Change
 * classification" item: its on-screen position is measured through JS and stored as an inline
 * style that rendering reads together with the visibility flag. On initialization the taxable flag
 * is requested only when no override exists, and once loaded that state feeds the taxability item.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionClassifier;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Base;
using static DorvoVan.UI.Blazor.Components.Common.Attributes;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Common.Popover;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Constants;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Actions;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.SetSelectedTransactionId;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTaxable;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Options;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionDetails.Mobile;

public partial class TransactionActions : TransactionActionsBase
{
    /// <summary>
    /// Inline top offset for the classifier popover; stays null until ShowTransactionClassifier
    /// first runs.
    /// </summary>
    private string _transactionClassifierStyle;
    /// <summary>
    /// Filled when the span inside the change-classification item renders, so it is measured on
    /// click rather than during initialization.
    /// </summary>
    private ElementReference _changeClassificationRef;
    private const string WrapperClass = "flex flex-col divide-y w-full";
    private const string MenuItemClass = "py-2 !px-2";
    private const string TransactionClassifierClass = "!fixed !w-full !mt-0";

    /// <summary>
    /// The modal close is awaited before the base edit runs, so the base action starts only after
    /// the close call completes.
    /// </summary>
    protected override async Task EditTransaction()
    {
        await ModalService.Close(false);
        await base.EditTransaction();
    }
    
    /// <summary>
    /// Same order as editing: close the modal, then run the base delete.
    /// </summary>
    protected override async Task DeleteTransaction()
    {
        await ModalService.Close(false);
        await base.DeleteTransaction();
    }

    private async Task ShowTransactionClassifier()
    {
        // The popover sits 150px above the item's bottom edge: a Bottom of 400 gives "top:250px;".
        // A failed or null measurement, or a Bottom of 150 or less, pins it to the top so the
        // offset is never negative.
        var (elDimension, success) = await JSRuntime.GetBoundingClientRect(_changeClassificationRef);
        _transactionClassifierStyle = success && elDimension is not null && elDimension.Bottom > 150
            ? $"top:{elDimension.Bottom - 150}px;"
            : "top: 0px;";

        // Set after the style so both values are in place for the rerender that follows the click
        // handler.
        _transactionClassifierVisible = true;
    }

    private void HideTransactionClassifier()
    {
        _transactionClassifierVisible = false;
    }

    private async Task OpenNotesDrawer()
    {
        await ModalService.Close(false);
        Dispatcher.Dispatch(new SetSelectedTransactionIdAction { TransactionId = Transaction.Id });
    }

    private async Task GoToTaxSettings()
    {
        await ModalService.Close(false);
        // Client-side navigation without forcing a page load or replacing the current history
        // entry.
        Navigator.NavigateTo("/individual/settings/tax", false, false);
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        // An override takes precedence in rendering, so loading the stored value is only needed
        // when none exists.
        if (!TransactionTaxableOverriden.HasValue)
        {
            Dispatcher.Dispatch(new LoadTaxableRequestAction { Transaction = Transaction });
        }
    }
}

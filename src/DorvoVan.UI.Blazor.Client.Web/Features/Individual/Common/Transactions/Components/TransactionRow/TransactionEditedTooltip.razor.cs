/*
 * Supplies the edit-status tooltip for a transaction row. It reads the cascaded transaction and
 * turns its manual and edited flags into tooltip text, while the parent sets the wrapper and icon
 * classes.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;


public partial class TransactionEditedTooltip
{
    [CascadingParameter(Name = "Transaction")]
    public required global::DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction Transaction { get; set; }

    [Parameter]
    public string WrapperClass { get; set; } = "flex items-center";
    
    [Parameter]
    public string? IconClass { get; set; }

    /// <summary>
    /// A manual flag takes precedence over an edited one, so a transaction that is both gets the
    /// "created" message. A transaction that is neither yields null.
    /// </summary>
    private string? TransactionEditedContent => Transaction.IsManual 
        ? "This transaction was manually created" 
        : Transaction.Edited 
            ? "This transaction has been manually edited"
            : null;
}

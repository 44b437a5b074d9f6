/*
 * Shares the state used by every warning aside: the cascaded Transaction, the Mobile flag and the
 * common class strings. Subclasses read these when they render their tooltip buttons.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides.WarningAsides.Base;

// Inside the namespace, so it wins over the Transaction components of the enclosing namespaces.
using Transaction = DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction;

public abstract class TransactionWarningAsideBase : StatefulComponent
{
    protected const string WrapperCommonDesktopClass =
        "flex justify-end h-8.5 absolute right-8 pr-7 lg:pr-2";

    protected const string WrapperCommonMobileClass = "flex px-0.5 bg-white";

    /// <summary>
    /// The button turns pointer events back on, so it stays clickable inside a wrapper that may
    /// block them, and it is drawn at 75 percent scale.
    /// </summary>
    protected const string WarningButtonClass = "opacity-100 pointer-events-auto ml-0.5 transform scale-75";

    [CascadingParameter(Name = "Transaction")]
    public Transaction Transaction { get; set; }

    /// <summary>
    /// Mobile is passed explicitly by the parent rather than cascaded, and defaults to false.
    /// </summary>
    [Parameter]
    public bool Mobile { get; set; }
}

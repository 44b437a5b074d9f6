/*
 * Outcome of the add-transaction modal: either a cancellation, or a finished attempt with a
 * success flag and a message.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.Common;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal;

public class AddTransactionResult : CancelableResult
{
    public bool IsSuccess { get; set; }
    public string? Message { get; set; }

    /// <summary>
    /// A canceled result leaves IsSuccess false and Message null.
    /// </summary>
    public AddTransactionResult(bool canceled) : base(canceled) { }
    public AddTransactionResult(bool isSuccess, string message) : base(false)
    {
        IsSuccess = isSuccess;
        Message = message;
    }
}

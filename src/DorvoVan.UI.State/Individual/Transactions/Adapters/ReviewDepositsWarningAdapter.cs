/*
 * Converts a review-deposits warning from the transactions service into the local model, carrying
 * the count of deposits that need review.
 */
using ApiClient = DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

public class ReviewDepositsWarningAdapter : IAdapter<ReviewDepositsWarning, ApiClient.ReviewDepositsWarning>
{
    private readonly IAdapter<DisplayType, ApiClient.WarningSeverity> _severityAdapter;

    public ReviewDepositsWarningAdapter(IAdapter<DisplayType, ApiClient.WarningSeverity> severityAdapter)
    {
        _severityAdapter = severityAdapter;
    }

    public ReviewDepositsWarning ToLocal(ApiClient.ReviewDepositsWarning remote)
    {
        // A null warning yields an empty default model instead of throwing.
        if (remote == null)
            return new ReviewDepositsWarning();
        // The Id is the display name followed by the count, so "Wallet" and 3 give "Wallet3". A
        // change in the count therefore yields a new id for the same display name.
        return new ReviewDepositsWarning
               {
                   Severity = (Enums.WarningSeverity)remote.Severity,
                   DisplayType = _severityAdapter.ToLocal(remote.Severity),
                   DisplayName = remote.DisplayName,
                   DepositTxCount = remote.DepositTxCount,
                   Id = $"{remote.DisplayName}{remote.DepositTxCount.ToString()}"
               };
    }

    /// <summary>
    /// Not supported; every call throws, so only ToLocal may be used.
    /// </summary>
    public ApiClient.ReviewDepositsWarning ToRemote(ReviewDepositsWarning local)
        => throw new NotImplementedException();
}

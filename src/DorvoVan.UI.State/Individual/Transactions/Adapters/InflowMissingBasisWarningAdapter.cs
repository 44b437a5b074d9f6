/*
 * Converts an inflow-missing-basis warning from the transactions service into the local model. It
 * ties the warning to a platform account, a transaction and an import detail. The missing amount
 * arrives as text and is parsed into a BigDecimal.
 */
using ApiClient = DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.Numerics;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

public class InflowMissingBasisWarningAdapter : IAdapter<InflowMissingBasisWarning, ApiClient.InflowMissingBasisWarning> 
{
    /// <summary>
    /// Used only for DisplayType, set once in the constructor.
    /// </summary>
    private readonly IAdapter<DisplayType, ApiClient.WarningSeverity> _severityAdapter;

    public InflowMissingBasisWarningAdapter(IAdapter<DisplayType, ApiClient.WarningSeverity> severityAdapter)
    {
        _severityAdapter        = severityAdapter;
    }

    public InflowMissingBasisWarning ToLocal(ApiClient.InflowMissingBasisWarning remote)
    {
        // A null warning yields an empty default model instead of throwing.
        if (remote == null)
            return new InflowMissingBasisWarning();
        // MaxAmountMissing goes through BigDecimal.Parse, so the remote text must parse, and a
        // null or malformed value is handled however that parser handles it. The Id joins display
        // name, transaction id and import detail id with no separators, so "Wallet", 5 and 12 give
        // "Wallet512".
        return new InflowMissingBasisWarning
               {
                   Severity = (Enums.WarningSeverity)remote.Severity,
                   DisplayType = _severityAdapter.ToLocal(remote.Severity),
                   DisplayName = remote.DisplayName,
                   PlatformAccountId = remote.PlatformAccountId,
                   TransactionId = remote.TransactionId,
                   ImportDetailId = remote.ImportDetailId,
                   IsFirstTx = remote.IsFirstTx,
                   MaxAmountMissing = BigDecimal.Parse(remote.MaxAmountMissing),
                   TransactionTimestamp = remote.TransactionTimestamp,
                   Id = $"{remote.DisplayName}{remote.TransactionId}{remote.ImportDetailId}"
               };
    }

    /// <summary>
    /// Not supported; every call throws.
    /// </summary>
    public ApiClient.InflowMissingBasisWarning ToRemote(InflowMissingBasisWarning local)
        => throw new NotImplementedException();
}

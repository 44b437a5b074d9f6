/*
 * Converts a duplicate-data warning from the transactions service into the local model. It passes
 * each listed import to an injected import adapter and the severity to an injected severity
 * adapter. Both adapters are supplied once through the constructor and kept in readonly fields.
 * Only the inbound direction works; ToRemote throws NotImplementedException.
 */
using ApiClient = DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters;

/// <summary>
/// The Id is the type name followed by the file's display name, so "trades.csv" gives
/// "DuplicateDataWarningtrades.csv", and two warnings for the same file share an id. Adapted
/// imports go into an immutable hash set, so only imports that the local DuplicateImport type
/// treats as equal collapse into one.
/// </summary>
public class DuplicateDataWarningAdapter : IAdapter<DuplicateDataWarning, ApiClient.DuplicateDataWarning> 
{
    private readonly IAdapter<DuplicateImport, ApiClient.DuplicateImport> _duplicateImportAdapter;
    /// <summary>
    /// Supplies DisplayType, while Severity itself is a plain cast by the enum's numeric value.
    /// </summary>
    private readonly IAdapter<DisplayType, ApiClient.WarningSeverity> _severityAdapter;

    public DuplicateDataWarningAdapter(IAdapter<DuplicateImport, ApiClient.DuplicateImport> duplicateImportAdapter,
                                       IAdapter<DisplayType, ApiClient.WarningSeverity> severityAdapter)
    {
        _duplicateImportAdapter = duplicateImportAdapter;
        _severityAdapter        = severityAdapter;
    }

    /// <summary>
    /// Imports with a null PlatformAccountId are dropped here before adapting, which
    /// DuplicateImportAdapter relies on when it reads .Value.
    /// </summary>
    public DuplicateDataWarning ToLocal(ApiClient.DuplicateDataWarning remote)
        => new()
           {
               Severity = (Enums.WarningSeverity)remote.Severity,
               DisplayType = _severityAdapter.ToLocal(remote.Severity),
               FileName = remote.DisplayName,
               DuplicateImports = remote.DuplicateImports.Where(o => o.PlatformAccountId != null)
                                        .Select(o => _duplicateImportAdapter.ToLocal(o))
                                        .ToImmutableHashSet(),
               Id = $"{nameof(DuplicateDataWarning)}{remote.DisplayName}"
           };

    /// <summary>
    /// Sending a warning back is not supported; every call throws.
    /// </summary>
    public ApiClient.DuplicateDataWarning ToRemote(DuplicateDataWarning local)
        => throw new NotImplementedException();
}

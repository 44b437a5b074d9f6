/*
 * Picks the import tokens of one import group and orders them for a status table. The group is the
 * ImportGroupId parameter, or else the group that ImportGroups.Peek returns. Tokens are sorted by
 * PlatformAccountId and then by State.
 */
using Fluxor;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.ImportStatus;

public partial class ImportStatusTable : StatefulComponent
{
    private const string TableHeaderBaseClass = "text-gray-900 font-medium text-base";
    private const string TableHeaderAccountClass = $"text-left w-56 {TableHeaderBaseClass}";
    private const string TableHeaderStatusClass = $"text-left {TableHeaderBaseClass}";
    /// <summary>
    /// Below the md breakpoint the transactions column is hidden; from md up it shows as a table
    /// cell.
    /// </summary>
    private const string TableHeaderTransactionsClass = $"hidden md:table-cell text-right {TableHeaderBaseClass}";

    [Inject] public required IState<ImportTokenState> ImportTokenState { get; set; }

    [Parameter] public Guid? ImportGroupId { get; set; }

    [Parameter] public bool LastSyncOverview { get; set; }

    /// <summary>
    /// If no group is passed and ImportGroups is empty, this is null, so only tokens whose
    /// ImportGroupId is also null are listed.
    /// </summary>
    private Guid? LatestImportGroupId
        => ImportGroupId ?? (ImportTokenState.Value.ImportGroups.Any()
            ? ImportTokenState.Value.ImportGroups.Peek().Id
            : null);

    private IEnumerable<ImportToken> ImportTokens =>
        ImportTokenState.Value.ImportTokens.Values
            .Where(o => o.ImportGroupId == LatestImportGroupId)
            .OrderBy(o => o.PlatformAccountId)
            .ThenBy(o => o.State);
}

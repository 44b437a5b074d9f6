/*
 * Holds the UI's record of one import token: its identity, the account it belongs to, how it was
 * imported, its state, and counters for progress and version.
 */
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Models;

public record ImportToken
{
    public Guid Id { get; init; }

    public Guid PlatformAccountId { get; init; }

    public ImportMethodType ImportMethod { get; init; }

    public ImportState State { get; init; }

    /// <summary>
    /// ImportGroupId is the only property with a setter, so it can be assigned after the record is
    /// created; every other property is init-only.
    /// </summary>
    public Guid? ImportGroupId { get; set; }

    public string? LocalizedMessage { get; init; }

    public int TransactionCount { get; init; }

    public int Version { get; init; }

    public DateTimeOffset Updated { get; init; }
}

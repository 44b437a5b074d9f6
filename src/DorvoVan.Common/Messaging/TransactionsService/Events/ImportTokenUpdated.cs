using DorvoVan.Messaging.TransactionsService.Enums;

namespace DorvoVan.Messaging.TransactionsService.Events;

/// <summary>
/// Sent whenever an import token changes state; Version increases with every change.
/// </summary>
public record ImportTokenUpdated(
    Guid ImportTokenId,
    Guid IndividualId,
    Guid PlatformAccountId,
    ImportMethod? ImportMethod,
    ImportState State,
    int Version,
    string? LocalizedMessage);

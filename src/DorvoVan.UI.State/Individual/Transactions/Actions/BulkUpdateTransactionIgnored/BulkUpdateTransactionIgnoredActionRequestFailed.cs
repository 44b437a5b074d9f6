/*
 * Payload-free action dispatched when the bulk ignore call fails.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.BulkUpdateTransactionIgnored;

public record BulkUpdateTransactionIgnoredActionRequestFailed;

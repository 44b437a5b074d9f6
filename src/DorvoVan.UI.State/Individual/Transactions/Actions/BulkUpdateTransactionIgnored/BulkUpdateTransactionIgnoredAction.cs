/*
 * Payload-free action the effect dispatches after a successful bulk ignore call; its reducer sets
 * Loaded.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.BulkUpdateTransactionIgnored;

public record BulkUpdateTransactionIgnoredAction;

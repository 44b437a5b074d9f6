/*
 * Signals that loading import history failed for the given account.
 */
using System;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportHistory
{
    public record LoadImportHistoryRequestFailedAction
    {
        public Guid AccountId { get; init; }
    }
}

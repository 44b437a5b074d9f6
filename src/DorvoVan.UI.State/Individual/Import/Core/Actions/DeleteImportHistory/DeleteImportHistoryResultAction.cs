/*
 * Result actions for a delete operation, identified only by the service's operation id.
 */
using System;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.DeleteImportHistory;

public class DeleteImportHistoryResultAction
{
    public Guid OperationId { get; init; }
}

public class DeleteImportHistoryResultFailedAction
{
    public Guid OperationId { get; init; }
}

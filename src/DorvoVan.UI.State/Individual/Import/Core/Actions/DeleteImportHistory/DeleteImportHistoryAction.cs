/*
 * Action records for deleting an import history entry: the request, its failure, and the accepted
 * delete that carries the operation id returned by the service.
 */
using System;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.DeleteImportHistory;

public record DeleteImportHistoryRequestAction
{
    public Guid AccountId { get; init; }
    public Guid Id { get; init; }
}

public record DeleteImportHistoryRequestFailedAction
{
    public Guid AccountId { get; init; }
    public Guid Id { get; init; }
}

public record DeleteImportHistoryAction
{
    public Guid AccountId { get; init; }
    public Guid Id { get; init; }
    public Guid OperationId { get; init; }
}

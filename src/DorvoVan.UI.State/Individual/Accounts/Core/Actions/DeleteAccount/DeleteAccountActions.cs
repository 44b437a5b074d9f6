/*
 * Defines the three account-deletion messages: the UI request, the action raised once the server
 * returns an operation id, and the failure notice.
 */
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteAccount;

public record DeleteAccountAction
{
    public Guid Id { get; init; }

    public Guid OperationId { get; init; }
}

public record DeleteAccountActionRequest
{
    public Guid Id { get; init; }

    public Guid? SelectAccountId { get; init; }
}

public record DeleteAccountRequestFailedAction
{
    public Guid Id { get; init; }
}

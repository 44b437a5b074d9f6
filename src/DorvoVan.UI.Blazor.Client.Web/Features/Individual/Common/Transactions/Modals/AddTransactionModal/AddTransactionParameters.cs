/*
 * An init-only record carrying the transaction to add or edit and an optional account Guid.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using System;
#nullable enable

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal
{
    public record AddTransactionParameters
    {
        public Guid? AccountId { get; init; }

        public required Transaction Transaction { get; init; }
    }
}

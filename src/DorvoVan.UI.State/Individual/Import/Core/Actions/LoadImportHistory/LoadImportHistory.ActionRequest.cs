using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Attributes;
using System;
using System.Threading.Tasks;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportHistory
{
    /// <summary>
    /// Represents an action to execute an async request to load the
    /// ImportHistory for an Account for a given Individual.
    /// </summary>
    /// <param name="IndividualId">The id of the <see cref="Features.Individual.Core.Models.Individual"/> that
    /// owns the <see cref="Models.PlatformAccount"/>.</param>
    public record LoadImportHistoryRequestAction([DependsOn("IndividualId")] Guid IndividualId)
        : IActionResult<bool>
    {
        /// <summary>
        /// The account whose history is requested; the failure action echoes it so the right
        /// account's loading state can be cleared.
        /// </summary>
        public Guid AccountId { get; init; }
        public ImportMethod? ImportMethod { get; init; }
        /// <summary>
        /// Completed by whoever handles the request so the caller awaiting it learns whether the
        /// load succeeded.
        /// </summary>
        public TaskCompletionSource<bool> Result { get; init; }
    }
}

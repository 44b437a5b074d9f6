using DorvoVan.Messaging.TransactionsService.Enums;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportTokens
{
    /// <summary>
    /// Represents an action to execute an async request to load all <see cref="Models.ImportToken"/>
    /// still active for a <see cref="Models.PlatformAccount"/> that are in a specific
    /// <see cref="Messaging.TransactionsService.Enums.ImportState"/>.
    /// </summary>
    public record LoadImportTokensActionRequest
    {
        /// <summary>
        /// Passed straight to the service; null is sent as is, so the call is not narrowed to one
        /// account here.
        /// </summary>
        public Guid? AccountId { get; init; }

        /// <summary>
        /// Not used by the fetch itself; it is only copied onto the resulting action. Defaults to
        /// an empty list.
        /// </summary>
        public IEnumerable<ImportState> ImportStatesToHandle { get; init; }
            = ImmutableList<ImportState>.Empty;
    }
}

/*
 * Carries the import tokens loaded by the effect, together with the import states that the
 * originating request asked to handle.
 */
using DorvoVan.Messaging.TransactionsService.Enums;
using Models = DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportTokens
{
    public record LoadImportTokensAction
    {
        /// <summary>
        /// Defaults to an empty set when not initialized.
        /// </summary>
        public IImmutableSet<Models.ImportToken> ImportTokens { get; init; }
            = ImmutableHashSet<Models.ImportToken>.Empty;

        public IEnumerable<ImportState> ImportStatesToHandle { get; init; }
            = ImmutableList<ImportState>.Empty;
    }
}

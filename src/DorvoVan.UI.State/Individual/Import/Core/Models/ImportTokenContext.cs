/*
 * Groups an import token with its account, parent account and platform so the UI can display them
 * together. All four are optional.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Models;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Models;

public record ImportTokenContext
{
    public ImportToken? ImportToken { get; init; }

    public Account? Account { get; init; }

    public Account? ParentAccount { get; init; }

    public Platform? Platform { get; init; }

    /// <summary>
    /// Prefers the parent account's name. For example, if the parent is named "Bank" and the
    /// account is named "Checking", this returns "Bank". It is null when neither account has a
    /// name.
    /// </summary>
    public string? AccountDisplayName => ParentAccount?.Name ?? Account?.Name;
}

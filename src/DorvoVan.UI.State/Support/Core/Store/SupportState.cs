/*
 * Immutable support state holding the selected user, its loading status and a flag for a failed
 * lookup by email. Unload returns the shared Empty value, which is also the feature's initial
 * state, so it clears all three.
 */
using DorvoVan.UI.State.Features.Support.Core.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Support.Core.Store;

public record SupportState : ILoadable<SupportState>
{
    public static SupportState Empty = new()
    {
        LoadingValue = LoadingValue.Unloaded,
        SelectedUser = null,
        SelectUserFromEmailError = false
    };

    public LoadingValue LoadingValue { get; init; }
    public SelectedUser? SelectedUser { get; init; }
    public bool SelectUserFromEmailError { get; init; }

    public SupportState Unload()
    {
        return Empty;
    }
}

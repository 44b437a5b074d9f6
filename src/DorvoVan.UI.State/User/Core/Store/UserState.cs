/*
 * Holds the signed-in user's claims, password flags, authentication methods and providers, plus
 * two loading markers. As an ILoadable, it can be reset to Empty through Unload.
 */
using System.Collections.Immutable;
using System.Security.Claims;
using DorvoVan.UI.State.Features.User.Core.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Core.Store
{
    public record UserState : ILoadable<UserState>
    {
        public ClaimList ClaimList { get; init; } = new ClaimList();
        /// <summary>
        /// Reads through to ClaimList.Claims. That list has no initializer, so it stays null until
        /// a ClaimList with Claims set is assigned.
        /// </summary>
        public List<Claim> Claims => ClaimList.Claims;
        public bool PasswordEnabled { get; init; } = false;
        public bool PasswordExists { get; init; } = false;

        public ImmutableList<AuthenticationMethod> AuthenticationMethods { get; init; } = ImmutableList<AuthenticationMethod>.Empty;
        public ImmutableDictionary<string, AuthenticationProvider> AuthenticationProviders { get; init; } = ImmutableDictionary<string, AuthenticationProvider>.Empty;

        public LoadingValue LoadingValue { get; init; }
        public LoadingValue UserSettingsLoadingValue { get; init; }

        /// <summary>
        /// Resets to a fresh Empty, dropping claims, flags and authentication data.
        /// </summary>
        public UserState Unload() => Empty;

        /// <summary>
        /// Builds a new instance on every access. Only LoadingValue is set, to Unloaded;
        /// UserSettingsLoadingValue keeps its default.
        /// </summary>
        public static UserState Empty =>
            new()
            {
                ClaimList = new ClaimList(),
                LoadingValue = LoadingValue.Unloaded,
            };
    }

    public record ClaimList
    {
        public List<Claim> Claims { get; set; }
    }
}

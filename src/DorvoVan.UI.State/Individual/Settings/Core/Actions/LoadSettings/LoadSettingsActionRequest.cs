/*
 * Request action that starts the settings load for one individual; LoadSettingsEffect and
 * LoadSettingsRequestReducer both react to it.
 */
using DorvoVan.UI.State.Infrastructure.Loading;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Attributes;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadSettings;

public record LoadSettingsActionRequest([DependsOn(nameof(IndividualId))] Guid IndividualId) : ILoadAction<SettingsState>;

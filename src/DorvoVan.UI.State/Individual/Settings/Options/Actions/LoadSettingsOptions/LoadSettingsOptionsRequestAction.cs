/*
 * An empty marker action that requests a load of OptionsState, tied to that state through
 * ILoadAction.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Options.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Settings.Options.Actions.LoadSettingsOptions;

public record LoadSettingsOptionsRequestAction : ILoadAction<OptionsState>;

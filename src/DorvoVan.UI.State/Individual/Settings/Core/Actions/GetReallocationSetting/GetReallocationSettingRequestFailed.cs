/*
 * Payload-free failure action that GetReallocationSettingEffect.OnError dispatches after an API
 * error.
 */
using DorvoVan.UI.State.Abstractions;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.GetReallocationSetting;

public record GetReallocationSettingRequestFailed;

/*
 * Parameterless action that CloseNftAlertReducer handles to hide the NFT alert.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.CloseNftAlert;

public record CloseNftAlert();

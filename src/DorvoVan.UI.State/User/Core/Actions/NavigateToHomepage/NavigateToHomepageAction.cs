/*
 * Payload-free action that triggers NavigateToHomepageEffect's role-based redirect.
 */
namespace DorvoVan.UI.State.Features.User.Core.Actions.NavigateToHomepage;

public record NavigateToHomepageAction;

/*
 * Pairs a PlatformPurpose value with a name and a URL.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.Models;

using DorvoVan.UI.API.Clients.UserService;

public record PlatformPurposeOption(string Name, string Url, PlatformPurpose Value);

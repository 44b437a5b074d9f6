/*
 * Record holding the URL of one social profile.
 */
namespace DorvoVan.UI.State.Features.User.Promoter.Models;

public record SocialAccount {
    public string Url { get; init; }
}

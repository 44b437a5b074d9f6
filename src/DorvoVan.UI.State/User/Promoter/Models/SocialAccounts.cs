/*
 * Groups one SocialAccount per network; ProfileAdapter obtains this record through its social
 * accounts adapter.
 */
namespace DorvoVan.UI.State.Features.User.Promoter.Models;

public record SocialAccounts {
    public SocialAccount Twitter { get; init; }
    public SocialAccount Youtube { get; init; }
    public SocialAccount Facebook { get; init; }
    public SocialAccount Linkedin { get; init; }
    public SocialAccount Instagram { get; init; }
}

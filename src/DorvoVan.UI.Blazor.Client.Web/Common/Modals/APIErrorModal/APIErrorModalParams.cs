/*
 * Carries optional, init-only text and link values for an API error modal, compared by value as a
 * record.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Common.Modals.APIErrorModal;

public record APIErrorModalParams
{
    public string? Title { get; init; }
    public string? Message { get; init; }

    public string? HelpGuideUrl { get; init; }

    public string? PlatformName { get; init; }
}

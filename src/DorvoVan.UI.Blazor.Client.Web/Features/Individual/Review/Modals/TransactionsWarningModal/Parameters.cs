/*
 * Carries the icon, its colour variant, the title and the body markup that the warning modal
 * shows; all four must be set when it is created.
 */
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.TransactionsWarningModal;

public record Parameters
{
    public required IconType IconType { get; init; }

    public required DisplayType IconDisplayType { get; init; }

    public required string Title { get; init; }

    public required RenderFragment Content { get; init; }
}

/*
 * Action asking for the individual with the given email address to be selected, with the feature
 * passed on when navigating.
 */
using DorvoVan.UI.Common.Enums;
using System.Diagnostics.CodeAnalysis;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.SelectIndividual;

[ExcludeFromCodeCoverage]
public record SelectIndividualActionRequest
{
    #region Properties

    public string EmailAddress { get; init; }
    public DorvoVan.UI.Common.Enums.Feature Feature { get; init; }

    #endregion
}

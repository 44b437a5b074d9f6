/*
 * Carries the single Platform value that the OAuth import modal receives.
 */
using DorvoVan.UI.State.Features.Global.Platforms.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.OAuthImport;

public record Parameters(
  Platform Platform
);

/*
 * Action record whose required Country is converted and sent by EditReportConfigurationEffect;
 * reducing it marks report configuration as loading.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.EditReportConfiguration;

public record EditReportConfigurationRequestAction
{
    public required Country Country { get; init; }
}

/*
 * Carries the form name shown by the zero capital gains modal.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Modals;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.ZeroCapitalGainsInfoModal;

public record ZeroCapitalGainsInfoParameters(string FormName);

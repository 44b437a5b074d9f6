/*
 * Parameter record carrying the ReportData that the checkout modal passes to its layout.
 */
using DorvoVan.UI.State.Features.Individual.Report.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Modals;

public record CheckoutParameters(ReportData ReportData);

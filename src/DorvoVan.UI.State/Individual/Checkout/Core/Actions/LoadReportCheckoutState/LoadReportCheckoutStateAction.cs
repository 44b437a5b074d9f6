/*
 * Starts loading the report checkout state for a year; a null Year makes the effect dispatch
 * nothing.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Attributes;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.LoadReportCheckoutState;

public record LoadReportCheckoutStateAction([DependsOn("SelectedReportYear")] int? Year) : ILoadAction<CheckoutState>;

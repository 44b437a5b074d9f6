/*
 * Pairs an automatic-filter Result with a flag that defaults to not cancelled.
 */
using DorvoVan.Messaging.TransactionsService.Features.Import.Automatic.Filter;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features.Automatic.Filter;

public record AutomaticFilterResult(Result Value, bool Cancelled = false);

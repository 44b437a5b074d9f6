/*
 * Carries the adapted payout list that replaces the stored payouts once loaded.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.User.Promoter.Models;

namespace DorvoVan.UI.State.Features.User.Promoter.Actions.LoadPayouts;

public record LoadPayoutsAction(ImmutableList<Payout> Payouts);

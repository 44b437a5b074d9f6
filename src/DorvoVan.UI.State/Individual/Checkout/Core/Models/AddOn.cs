/*
 * Immutable description of an add-on: identifier, name, price in cents, and purchase flag.
 */
namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;

public record AddOn(string Id, string Name, int PriceInCents, bool Purchased);

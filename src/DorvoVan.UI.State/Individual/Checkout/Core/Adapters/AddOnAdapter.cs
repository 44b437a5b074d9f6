/*
 * Converts billing service add-on models into the checkout state's AddOn records by copying each
 * field, while converting back to the remote model throws NotSupportedException.
 */
using System;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;
using DorvoVan.UI.API.Clients.BillingService;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Adapters;

public class AddOnAdapter : IAdapter<Models.AddOn, AddOnModel>
{
    public Models.AddOn ToLocal(AddOnModel remote)
    {
        var localAddOn = new Models.AddOn(Id: remote.Id, Name: remote.Name, PriceInCents: remote.PriceInCents,
            Purchased: remote.Purchased);
        return localAddOn;
    }

    public AddOnModel ToRemote(Models.AddOn local)
    {
        throw new NotSupportedException();
    }
}

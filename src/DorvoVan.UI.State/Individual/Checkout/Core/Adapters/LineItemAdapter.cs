/*
 * Maps a billing service line item onto the checkout LineItem record, and ToRemote throws
 * NotSupportedException.
 */
using System;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;
using DorvoVan.UI.API.Clients.BillingService;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Adapters;

public class LineItemAdapter : IAdapter<LineItem, LineItemModel>
{
    public LineItem ToLocal(LineItemModel remote)
    {
        var lineItem = new LineItem()
        {
            AmountInCents = remote.Amount,
            Name = remote.Name,
            LineItemType = (Enums.LineItemType?)remote.LineItemType,
            CurrentTierLimit = remote.CurrentTierLimit
        };

        return lineItem;
    }

    public LineItemModel ToRemote(LineItem local)
    {
        throw new NotSupportedException();
    }
}

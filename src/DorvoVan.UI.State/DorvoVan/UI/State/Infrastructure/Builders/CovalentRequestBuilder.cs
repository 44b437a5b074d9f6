/*
 * Builds the activity endpoint URI for one address through a proxy host. WithAddress stores the
 * address, and Build returns Host/Path/address/{Address}/activity/, throwing
 * InvalidOperationException when the address is null or empty.
 */
using System;

namespace DorvoVan.UI.State.Infrastructure.Builders;

public sealed class CovalentRequestBuilder
{
    private const string Host = "https://external-web-proxy.example";
    private const string Path = "api.covalenthq.com";

    public string? Address { get; private init; }

    private CovalentRequestBuilder(string address)
    {
        Address = address;
    }

    public static CovalentRequestBuilder WithAddress(string address) => new(address);

    public Uri Build()
    {
        if (!string.IsNullOrEmpty(Address))
            return new Uri($"{Host}/{Path}/address/{Address}/activity/");
        
        throw new InvalidOperationException("Address should be defined in order to be able to build an Covalent request Uri.");
    }
}

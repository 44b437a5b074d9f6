/*
 * Builds the local per-asset holdings breakdown from the report service's wallet breakdown. It
 * copies the asset and sequence ids and converts every entry through the injected entry adapter.
 * It then orders the entries by allocation, largest first, stores them as an immutable list and
 * marks the model Loaded.
 */
using System.Collections.Immutable;
using System.Linq;
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Adapters;

public class AssetHoldingsBreakdownModelAdapter : IAdapter<AssetHoldingsBreakdownModel, AssetHoldingsWalletBreakdownModel>
{
    private readonly IAdapter<AssetHoldingsBreakdownEntry, AssetHoldingsWalletBreakdownEntry> _assetHoldingsBreakdownEntryAdapter;

    /// <summary>
    /// Taking the entry adapter as a dependency keeps the conversion of each entry in one place,
    /// and lets a substitute adapter be supplied.
    /// </summary>
    public AssetHoldingsBreakdownModelAdapter(IAdapter<AssetHoldingsBreakdownEntry, AssetHoldingsWalletBreakdownEntry> assetHoldingsBreakdownEntryAdapter)
    {
        _assetHoldingsBreakdownEntryAdapter = assetHoldingsBreakdownEntryAdapter;
    }

    public AssetHoldingsBreakdownModel ToLocal(AssetHoldingsWalletBreakdownModel remote)
    {
        // Sorting happens after conversion, on the double allocation. For example, allocations
        // 0.2, 0.7 and 0.1 come out as 0.7, 0.2, 0.1, and ties keep server order because
        // OrderByDescending is stable. An empty remote list gives an empty list that is still
        // Loaded.
        return new AssetHoldingsBreakdownModel

        {
            AssetId = remote.AssetId,

            SequenceId = remote.SequenceId,

            Entries = remote
                .Entries
                .Select(o => _assetHoldingsBreakdownEntryAdapter.ToLocal(o))
                .OrderByDescending(e => e.Allocation)
                .ToImmutableList(),

            LoadingValue = LoadingValue.Loaded,
        };
    }

    public AssetHoldingsWalletBreakdownModel ToRemote(AssetHoldingsBreakdownModel local)
    {
        throw new NotImplementedException();
    }
}

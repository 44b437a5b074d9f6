/*
 * Converts a report service holdings model into the UI's AssetHoldingsModel and hands each entry
 * to the injected entry adapter. The reverse direction is not supported and throws
 * NotSupportedException.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using ReportService = DorvoVan.UI.API.Clients.ReportService;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Adapters;

public class AssetHoldingsModelAdapter : IAdapter<AssetHoldingsModel, ReportService.AssetHoldingsModel>
{
    private readonly IAdapter<AssetHoldingsEntry, ReportService.AssetHoldingsEntry> _assetHoldingsEntryAdapter;

    public AssetHoldingsModelAdapter(IAdapter<AssetHoldingsEntry, ReportService.AssetHoldingsEntry> assetHoldingsEntryAdapter)
    {
        _assetHoldingsEntryAdapter = assetHoldingsEntryAdapter;
    }
    
    public AssetHoldingsModel ToLocal(ReportService.AssetHoldingsModel remote)
    {
        // TotalItemCount comes from the Entries wrapper and is not counted from Items, so it can
        // differ from the number of mapped entries. Entries are mapped in order into an
        // ImmutableList. The remote AllExcludedNftCount becomes CurrentNftCount, and the sequence,
        // timestamp and version fields are copied unchanged.
        return new AssetHoldingsModel
        {
            SequenceId = remote.SequenceId,
            UpdateAtUtc = remote.UpdateAtUtc,
            CurrentLiveReportVersion = remote.CurrentLiveReportVersion,
            AssetHoldingsLiveReportVersion = remote.AssetHoldingsLiveReportVersion,
            TotalItemCount = remote.Entries.TotalItemCount,
            Entries = remote.Entries.Items.Select(o => _assetHoldingsEntryAdapter.ToLocal(o)).ToImmutableList(),
            CurrentNftCount = remote.AllExcludedNftCount
        };
    }
    
    public ReportService.AssetHoldingsModel ToRemote(AssetHoldingsModel local)
    {
        throw new NotSupportedException();
    }
}

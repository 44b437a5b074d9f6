/*
 * Maps a user service experiment entry to the local experiment model by copying its experiment id
 * and variant id.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Models;

namespace DorvoVan.UI.State.Features.Individual.Core.Adapters;

using ApiEntry = API.Clients.UserService.ExperimentEntry;

public class ExperimentAdapter : IAdapter<Experiment, ApiEntry>
{
    public Experiment ToLocal(ApiEntry remote) => new()
    {
        ExperimentId = remote.ExperimentId,
        VariantId = remote.VariantId
    };
}

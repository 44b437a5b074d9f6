/*
 * Maps report-service safe-harbor allocation options to the local ReallocationMethod model and
 * back.
 */
using DorvoVan.UI.State.Abstractions;
using ReallocationMethodRemote =
        DorvoVan.UI.API.Clients.ReportService.SafeHarborGlobalAllocationOptionEnumObject;
using ReallocationMethodLocal =
        DorvoVan.UI.State.Features.Individual.Settings.Core.Models.ReallocationMethod;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Adapters;

public class ReallocationMethodAdapter
        : IAdapter<ReallocationMethodLocal, ReallocationMethodRemote>
{
    public ReallocationMethodLocal ToLocal(ReallocationMethodRemote remote)
    {
        // Unlike the sibling adapters, a missing value does not empty the model: it becomes -1
        // while name and description are still copied.
        return new()
               {
                       Value = remote.Value ?? -1,
                       Description = remote.Description,
                       Name = remote.DisplayName
               };
    }

    public ReallocationMethodRemote ToRemote(ReallocationMethodLocal local)
    {
        // A -1 from ToLocal is sent back as -1, not as an absent value.
        return new()
               {
                       Value = local.Value, DisplayName = local.Name, Description = local.Description
               };
    }
}

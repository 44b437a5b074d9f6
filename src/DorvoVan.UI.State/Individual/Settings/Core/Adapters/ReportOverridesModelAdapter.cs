/*
 * Converts report overrides between the state model and the report-service model field by field,
 * using the injected adapter for the calculation method. Year and each taxable flag are copied
 * unchanged in both directions, so those fields survive a round trip through ToRemote and ToLocal.
 */
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using CalculationMethod = DorvoVan.UI.State.Features.Individual.Settings.Core.Models.CalculationMethod;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Adapters;

public class ReportOverridesModelAdapter(
    IAdapter<CalculationMethod, CalculationMethodEnumObject> calculationMethodAdapter)
    : IAdapter<ReportOverridesModel, UserReportOverridesModel>
{
    public ReportOverridesModel ToLocal(UserReportOverridesModel remote) =>
        new()
        {
            Year = remote.Year,
            CalculationMethod = calculationMethodAdapter.ToLocal(remote.CalculationMethod),
            AreGiftsTaxable = remote.AreGiftsTaxable,
            AreAirdropsTaxable = remote.AreAirdropsTaxable,
            AreForksTaxable = remote.AreForksTaxable,
            IsMiningIncomeTaxable = remote.IsMiningIncomeTaxable,
            IsBridgeTaxable = remote.IsBridgeTaxable
        };

    public UserReportOverridesModel ToRemote(ReportOverridesModel local) =>
        new()
        {
            Year = local.Year,
            CalculationMethod = calculationMethodAdapter.ToRemote(local.CalculationMethod),
            AreAirdropsTaxable = local.AreAirdropsTaxable,
            AreForksTaxable = local.AreForksTaxable,
            AreGiftsTaxable = local.AreGiftsTaxable,
            IsMiningIncomeTaxable = local.IsMiningIncomeTaxable,
            IsBridgeTaxable = local.IsBridgeTaxable
        };
}

/*
 * Converts report-service calculation methods to the local model and back, reading the culture
 * from the shared Fluxor individual state on every ToLocal call so the label comparison follows
 * the current culture.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using Fluxor;
using ReportServiceEnumObject = DorvoVan.UI.API.Clients.ReportService.CalculationMethodEnumObject;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Adapters;

public class CalculationMethodAdapter : IAdapter<Models.CalculationMethod, ReportServiceEnumObject>
{
    private readonly IState<IndividualState> _individualState;

    public CalculationMethodAdapter(IState<IndividualState> individualState)
    {
        _individualState = individualState;
    }

    /// <summary>
    /// Convert a calculation method from remote (gRPC) to its local equivalent
    /// </summary>
    /// <param name="remote">calculation method</param>
    /// <returns>Local calc method</returns>
    public Models.CalculationMethod ToLocal(ReportServiceEnumObject remote)
    {
        // A remote entry without a value becomes an empty model, dropping its name and description
        // too.
        if (!remote.Value.HasValue) return new();

        // DisplayValue is Description plus a space plus the bracketed DisplayName, unless the two
        // compare equal ignoring case, spaces and punctuation: "First In First Out" with "FIFO"
        // gives "First In First Out (FIFO)", but with "first-in-first-out" gives "First In First
        // Out " with a trailing space.
        return new()
               {
                       Name = remote.DisplayName,
                       Value = remote.Value.Value,
                       Description = remote.Description,
                       DisplayValue = remote.Description + " " +
                                      (string.Compare(
                                               remote.DisplayName,
                                               remote.Description,
                                               _individualState.Value.CultureInfo,
                                               System.Globalization.CompareOptions.IgnoreCase |
                                               System.Globalization.CompareOptions.IgnoreSymbols
                                       ) == 0
                                              ? string.Empty
                                              : "(" + remote.DisplayName + ")")
               };
    }

    /// <summary>
    /// Convert a calculation method from local to its remote (gRPC) equivalent
    /// </summary>
    /// <param name="local">calculation method</param>
    /// <returns>api calc method</returns>
    public ReportServiceEnumObject ToRemote(Models.CalculationMethod local)
    {
        // DisplayValue is not carried back; only name, description and value reach the remote
        // object.
        return new()
               {
                       DisplayName = local.Name, Description = local.Description, Value = local.Value
               };
    }
}

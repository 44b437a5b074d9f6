/*
 * Contract pairing an ImportFeatureType with an async method that returns a string result for a
 * feature.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Abstractions;

using UI.API.Clients.TransactionsService;

public interface IImportFeatureHandler
{
    ImportFeatureType Type { get; }

    Task<string> GetResultAsync(ImportFeature feature);
}

/*
 * Handles an EditReportConfigurationRequestAction by converting its Country to the client's enum
 * object, resolving the individual id and sending an UpdateUserReportSettingsCommand through
 * ReportServiceClient. Whether that call succeeds or throws, the effect then dispatches
 * LoadSettingsActionRequest for the same individual, so settings are reloaded from the server. The
 * injected IApiRequestErrorHandler is exposed through the IApiEffect property.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadSettings;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Abstractions;

using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.EditReportConfiguration;

public class EditReportConfigurationEffect : IApiEffect<EditReportConfigurationRequestAction>
{
    private readonly IIndividualProvider _individualProvider;
    private readonly ReportServiceClient _client;
    private readonly IAdapter<Country, CountryEnumObject> _countryAdapter;
    private IApiRequestErrorHandler _apiRequestErrorHandler;
    public IApiRequestErrorHandler ApiRequestErrorHandler => _apiRequestErrorHandler;

    public EditReportConfigurationEffect(
        IIndividualProvider individualProvider,
        ReportServiceClient client,
        IAdapter<Country, CountryEnumObject> countryAdapter,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _client = client;
        _countryAdapter = countryAdapter;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    public async Task HandleRequestAsync(EditReportConfigurationRequestAction action, IDispatcher dispatcher)
    {
        // The command is built before the id lookup, so an adapter failure stops the effect before
        // any request is sent.
        var command = new UpdateUserReportSettingsCommand
        {
            Country = _countryAdapter.ToRemote(action.Country),
        };

        // This await sits outside the try, so if resolving the id throws, no reload is dispatched.
        var individualId = await _individualProvider.GetIndividualId();
        try
        {
            await _client.EditIndividualReportConfigurationAsync(individualId, command);
        }
        finally
        {
            // Runs on failure too, so state is refreshed from the server after a rejected edit;
            // the exception still propagates after the dispatch.
            dispatcher.Dispatch(new LoadSettingsActionRequest(individualId));
        }
    }
}

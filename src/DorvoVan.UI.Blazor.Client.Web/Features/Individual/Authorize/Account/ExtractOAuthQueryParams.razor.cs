/*
 * Once, when the component initializes, it dispatches either a request to exchange the OAuth code
 * and state or a failure action. Nothing is rendered.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.ExchangeOAuthCode;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Authorize.Account;

public class ExtractOAuthQueryParams : StatefulComponent
{
    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Parameter]
    public string State { get; set; }

    [Parameter]
    public string Code { get; set; }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        // Both values must be non-null. An empty string still counts as present and is passed on
        // to the exchange request.
        if (Code != null && State != null)
            Dispatcher.Dispatch(new ExchangeOAuthCodeRequestAction { Code = Code, State = State });
        else
            Dispatcher.Dispatch(new ExchangeOAuthCodeActionFailed());
    }
}

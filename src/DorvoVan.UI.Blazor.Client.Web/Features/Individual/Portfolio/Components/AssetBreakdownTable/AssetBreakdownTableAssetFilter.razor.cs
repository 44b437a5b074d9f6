/*
 * Handles the free-text asset search for the breakdown table. Each changed value is dispatched as
 * SelectAssetAction, with an empty box sent as null. Selecting a different account clears the
 * search box.
 */
using System.ComponentModel.DataAnnotations;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.SelectAsset;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.SelectAccount;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdownTable;

public partial class AssetBreakdownTableAssetFilter : StatefulComponent
{
    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Inject] public required IStateLoader<PortfolioState> PortfolioState { get; set; }

    private FormModel _form = new();

    private void HandleAssetValueChanged(string value)
    {
        // An unchanged value is not dispatched again.
        if (_form.Search == value)
        {
            return;
        }
        _form.Search = value;

        Dispatcher.Dispatch(new SelectAssetAction(string.IsNullOrEmpty(value) ? null : value));
    }

    protected override async Task OnInitializedAsync()
    {
        // The account subscription is registered before the base initialisation runs.
        SubscribeToAction<SelectAccountAction>(Callback);
        await base.OnInitializedAsync();
    }

    private void Callback(SelectAccountAction action)
    {
        // A fresh model empties the search box. The callback runs outside the render cycle, so
        // StateHasChanged is needed to redraw it.
        _form = new FormModel();
        StateHasChanged();
    }

    private class FormModel
    {
        public string Search { get; set; } = string.Empty;
    }
}

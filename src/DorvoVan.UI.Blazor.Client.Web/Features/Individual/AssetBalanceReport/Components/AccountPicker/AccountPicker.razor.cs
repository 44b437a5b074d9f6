/*
 * Renders a small account dropdown for the asset balance report, listing "All Accounts" followed
 * by the accounts tied to the currently selected asset. The options are rebuilt on each render
 * from three loaded stores. The report state supplies the selected asset, the selected account and
 * the map from asset to accounts, while the accounts and platforms stores supply each account's
 * name and platform icon. Choosing an option dispatches SelectBalanceReportAction with the current
 * asset and the chosen account, mapping the Guid.Empty sentinel back to null so that "All
 * Accounts" clears the account filter.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.SelectBalanceReport;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Components.AccountPicker;

public class AccountPicker : StatefulComponent
{
    /// <summary>
    /// Sentinel option at index 0, where Guid.Empty stands for no account, matching the
    /// null-to-Empty mapping in SelectedAccountId and the reverse mapping in SelectPlatformAccount.
    /// </summary>
    private static readonly SelectOptionValue<Guid, SelectOptionData> _defaultOptionValue = new()
    {
        DisplayValue = "All Accounts",
        Value = Guid.Empty
    };

    [Inject]
    public required IStateLoader<AccountsState> AccountsState { get; set; }

    [Inject]
    public required IStateLoader<PlatformsState> PlatformsState { get; set; }

    [Inject]
    public required IStateLoader<AssetBalanceReportState> AssetBalanceReportState { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    private Guid SelectedAccountId => AssetBalanceReportState.Value.SelectedAccountId ?? Guid.Empty;

    private IImmutableList<Guid> AccountIds
    {
        get
        {
            // With no selected asset, or an asset missing from the map, the list is empty and the
            // dropdown shows only "All Accounts".
            if (AssetBalanceReportState.Value.SelectedAssetId is not null
                && AssetBalanceReportState.Value.AccountIdsForAssetId.TryGetValue(AssetBalanceReportState.Value.SelectedAssetId, out var accountIds))
            {
                return accountIds;
            }

            return ImmutableList<Guid>.Empty;
        }
    }

    /// <summary>
    /// Keys are display positions, and Guid.Empty is prepended so that index 0 is the default
    /// option; for example, accounts [A, B] give {0: All Accounts, 1: A, 2: B}.
    /// </summary>
    private Dictionary<int, SelectOptionValue<Guid, SelectOptionData>> AccountOptions =>
        AccountIds.Prepend(Guid.Empty)
            .Select((Guid id, int index) => new KeyValuePair<int, SelectOptionValue<Guid, SelectOptionData>>(
                index,
                index == 0 ? _defaultOptionValue : GetSelectOptionValue(id)))
            .ToDictionary(o => o.Key, o => o.Value);

    private SelectOptionValue<Guid, SelectOptionData> GetSelectOptionValue(Guid accountId)
    {
        // An id that is in the asset map but not in the accounts store still gets an option, with
        // an empty label, so the value stays selectable.
        if (!AccountsState.Value.Accounts.TryGetValue(accountId, out var account))
        {
            return new SelectOptionValue<Guid, SelectOptionData> { DisplayValue = string.Empty, Value = accountId };
        }

        // A missing platform only leaves the option without an image.
        var hasPlatform = PlatformsState.Value.Platforms.TryGetValue(account.PlatformId, out var platform);
        return new SelectOptionValue<Guid, SelectOptionData>
        {
            DisplayValue = account.Name,
            ImageUrl = hasPlatform ? platform?.IconUrl : null,
            Value = accountId
        };
    }

    private void SelectPlatformAccount(Guid selectedPlatformAccountId)
    {
        Dispatcher.Dispatch(new SelectBalanceReportAction(
                            AssetBalanceReportState.Value.SelectedAssetId,
                            selectedPlatformAccountId == Guid.Empty ? null : selectedPlatformAccountId));
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Select<Guid, Guid, SelectOptionData>>(0);
        // Value and ValueExpression both read the store, so the shown selection follows the
        // dispatched state rather than any local field.
        builder.AddComponentParameter(1, "Value", SelectedAccountId);
        builder.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<Guid>(this, EventCallback.Factory.Create<Guid>(this, SelectPlatformAccount)));
        builder.AddComponentParameter(3, "ValueExpression", (Expression<Func<Guid>>)(() => SelectedAccountId));
        builder.AddComponentParameter(4, "Options", AccountOptions);
        builder.AddComponentParameter(5, "Label", "Select account");
        builder.AddComponentParameter(6, "LabelIcon", IconType.None);
        builder.AddComponentParameter(7, "Icon", IconType.None);
        builder.AddComponentParameter(8, "LabelClass", "!text-gray-950");
        builder.AddComponentParameter(9, "Placeholder", string.Empty);
        builder.AddComponentParameter(10, "Class", "min-w-[16rem] max-w-[24rem] bg-white");
        builder.AddComponentParameter(11, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(12, "OptionsOuterClass", "min-w-[17rem] !w-fit max-w-full md:max-w-[35rem]");
        builder.AddComponentParameter(13, "OptionsInnerClass", "!max-h-96");
        builder.CloseComponent();
    }
}

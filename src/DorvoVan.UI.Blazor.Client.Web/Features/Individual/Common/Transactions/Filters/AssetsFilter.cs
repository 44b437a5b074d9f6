/*
 * Renders the Assets section of the transaction filter panel. It shows a header, then a skeleton
 * until the transactions filter data state is Loaded, and after that an asset picker followed by
 * any child content. SelectedAssetIds flows down from the parent and picker changes go straight
 * out through OnSelectionChanged. The displayed selection therefore changes only when the parent
 * supplies the new list. The EditForm only hosts the picker around an empty model.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Infrastructure.Loading;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Forms.Mapping;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.SignalR.Client;
using System.Net.Http.Json;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Unicode;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Assets.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;

public class AssetsFilter : DorvoVan.UI.Blazor.Client.Web.Common.Components.StatefulComponent
{
    /// <summary>
    /// Its Value.LoadingValue gates the picker on each render; the picker itself is given no data
    /// from it here.
    /// </summary>
    [Inject]
    public required IStateLoader<TransactionsFilterDataState> TransactionsFilterDataState { get; set; }

    /// <summary>
    /// Same instance on every render so EditForm keeps a single EditContext instead of rebuilding
    /// one.
    /// </summary>
    private FormModel _formModel = new();

    [Parameter]
    public List<string> SelectedAssetIds { get; set; } = [];

    [Parameter]
    public EventCallback<List<string>> OnSelectionChanged { get; set; }

    [Parameter]
    public RenderFragment ChildContent { get; set; }

    public class FormModel
    { }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "px-8 py-5 border-b border-gray-200");

        builder.OpenComponent<FilterHeader>(2);
        builder.AddComponentParameter(3, "Text", "Assets");
        builder.CloseComponent();

        // Every LoadingValue except Loaded keeps the skeleton in place.
        if (TransactionsFilterDataState.Value.LoadingValue != LoadingValue.Loaded)
        {
            builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Skeleton.Skeleton>(4);
            builder.AddComponentParameter(5, "SkeletonType", SkeletonType.Rectangle);
            builder.AddComponentParameter(6, "Height", "h-6");
            builder.AddComponentParameter(7, "Class", "rounded self-center");
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<EditForm>(8);
            builder.AddComponentParameter(9, "Model", _formModel);
            builder.AddAttribute(10, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                formBuilder.OpenComponent<AssetPicker<List<string>>>(11);
                formBuilder.AddComponentParameter(12, "SelectedAsset", SelectedAssetIds);
                // Forwards the parent's callback so the parent owns the updated asset list.
                formBuilder.AddComponentParameter(13, "SelectedAssetChanged", EventCallback.Factory.Create<List<string>>(this, OnSelectionChanged));
                formBuilder.AddComponentParameter(14, "Label", string.Empty);
                formBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // Appended after the form inside the same div, below the picker.
            builder.AddContent(17, ChildContent);
        }

        builder.CloseElement();
    }
}

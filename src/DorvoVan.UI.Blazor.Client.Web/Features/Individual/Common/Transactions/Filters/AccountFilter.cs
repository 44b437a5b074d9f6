/*
 * Renders the Accounts section of the transaction filter panel. It shows a header, then a skeleton
 * placeholder until the accounts state reports Loaded, and after that an account picker followed
 * by any child content. The component keeps no selection of its own. SelectedAccountIds comes in
 * from the parent and goes to the picker unchanged, and picker changes go straight to
 * OnSelectionChanged. The picker therefore shows a new selection only after the parent passes the
 * updated list back. The EditForm wraps the picker around an empty model.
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
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal;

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
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Unicode;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Accounts;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;

public class AccountFilter : DorvoVan.UI.Blazor.Client.Web.Common.Components.StatefulComponent
{
    /// <summary>
    /// Its Value.LoadingValue is read on every render to choose between the skeleton and the
    /// picker.
    /// </summary>
    [Inject]
    public required IStateLoader<DorvoVan.UI.State.Features.Individual.Accounts.Core.Store.AccountsState> AccountsState { get; set; }

    /// <summary>
    /// Kept in a field so every render hands EditForm the same instance; a new model on each render
    /// would make EditForm build a fresh EditContext.
    /// </summary>
    private FormModel _formModel = new();

    /// <summary>
    /// Passed to the picker as the same list reference, with no copy made here.
    /// </summary>
    [Parameter]
    public required List<Guid> SelectedAccountIds { get; set; }

    /// <summary>
    /// Receives the list the picker reports; this component does not write it back into
    /// SelectedAccountIds.
    /// </summary>
    [Parameter]
    public EventCallback<List<Guid>> OnSelectionChanged { get; set; }

    /// <summary>
    /// Has no members; it exists only because EditForm needs a Model.
    /// </summary>
    public class FormModel
    { }

    /// <summary>
    /// Rendered only after the accounts state is Loaded, so it stays hidden while the skeleton
    /// shows.
    /// </summary>
    [Parameter]
    public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "px-8 py-5 border-b border-gray-200");

        builder.OpenComponent<FilterHeader>(2);
        builder.AddComponentParameter(3, "Text", "Accounts");
        builder.CloseComponent();

        // Any LoadingValue other than Loaded shows the skeleton, not just an in-progress load.
        if (AccountsState.Value.LoadingValue != LoadingValue.Loaded)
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
            // The EditContext argument goes unused; the fragment only places the picker inside the
            // form.
            builder.AddAttribute(10, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                formBuilder.OpenComponent<AccountPicker<List<Guid>>>(11);
                formBuilder.AddComponentParameter(12, "SelectedAccount", SelectedAccountIds);
                // The parent's callback is handed to the picker, so the parent decides how the new
                // selection is stored.
                formBuilder.AddComponentParameter(13, "SelectedAccountChanged", EventCallback.Factory.Create<List<Guid>>(this, OnSelectionChanged));
                formBuilder.AddComponentParameter(14, "Label", string.Empty);
                formBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // Placed after the form, inside the same padded div, so parent-supplied content
            // appears below the picker.
            builder.AddContent(16, ChildContent);
        }

        builder.CloseElement();
    }
}

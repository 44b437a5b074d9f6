/*
 * Lets the user type blockchain addresses, add them to the filter selection and remove them again
 * through badges. The selection belongs to the parent. OnAdd and OnDelete copy SelectedAddresses,
 * change the copy and send it through OnSelectedAddressesChanged, so the badges change only once
 * the parent passes the new list back. The text being typed lives in FormModel, whose EditContext
 * is built once in OnInitializedAsync and reused on every render. Each badge shows a shortened
 * form of its address, carries a remove button for that address and is keyed by the full address.
 */
using System.Diagnostics.CodeAnalysis;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Blazor.Components.Enums;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Forms.Mapping;
using Microsoft.AspNetCore.Components.Forms;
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
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Text.Encodings.Web;
using System.Text.Unicode;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;

public class BlockchainFilter : DorvoVan.UI.Blazor.Client.Web.Common.Components.StatefulComponent
{
    /// <summary>
    /// Assigned before the first render, because OnInitializedAsync sets it before awaiting
    /// anything; BuildRenderTree hands it to EditForm unchecked.
    /// </summary>
    private EditContext _context;
    /// <summary>
    /// Holds the typed search text; OnAdd reads and clears it.
    /// </summary>
    private FormModel _form;

    [Parameter]
    public List<string> SelectedAddresses { get; set; } = [];

    [Parameter]
    public EventCallback<List<string>> OnSelectedAddressesChanged { get; set; }

    /// <summary>
    /// Example: a 42-character address keeps its first 6 and last 4 characters, giving 6 + 3 + 4 =
    /// 13 characters.
    /// </summary>
    private string ShortenedAddress(string address)
    {
        // Addresses of 16 characters or fewer are shown whole; longer ones are always long enough
        // for both slices below.
        if (address.Length <= 16)
        {
            return address;
        }

        var start = address[..6];
        const string middle = "...";
        // Calculate the start index for the last 4 characters safely.
        var end = address[^4..];

        return start + middle + end;
    }

    protected override async Task OnInitializedAsync()
    {
        // Both fields are set before the await, so they are already in place when the first render
        // reads them.
        _form = new FormModel();
        _context = new EditContext(_form);
        await base.OnInitializedAsync();
    }

    private void OnAdd()
    {
        // Empty input adds nothing; text made only of spaces still passes this check.
        if (string.IsNullOrEmpty(_form.Search)) return;
        // Copies the parameter list so the parent's list is not changed in place.
        var updatedAddresses = SelectedAddresses.ToList();
        // Stored lower-cased, so a badge later removes the exact lower-case value held in the
        // list.
        updatedAddresses.Add(_form.Search.ToLower());
        // Cleared before the callback runs, so the render that follows shows an empty input.
        _form.Search = string.Empty;
        OnSelectedAddressesChanged.InvokeAsync(updatedAddresses);
    }

    private void OnDelete(string address)
    {
        // Works on a copy; if the address is missing, an unchanged copy is still sent to the
        // parent.
        var updatedAddresses = SelectedAddresses.ToList();
        if (updatedAddresses.Contains(address))
        {
            // List.Remove drops only the first matching entry.
            updatedAddresses.Remove(address);
        }

        OnSelectedAddressesChanged.InvokeAsync(updatedAddresses);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "px-8 py-5 border-b border-gray-200");

        builder.OpenComponent<FilterHeader>(2);
        builder.AddComponentParameter(3, "Text", "Blockchain Address");
        builder.CloseComponent();

        builder.OpenComponent<EditForm>(4);
        // Passes the long-lived EditContext instead of a Model, so the form state survives
        // re-renders.
        builder.AddComponentParameter(5, "EditContext", _context);
        builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
        {
            formBuilder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Inputs.Input>(7);
            formBuilder.AddComponentParameter(8, "OuterClass", "my-2.5");
            formBuilder.AddComponentParameter(9, "Placeholder", "0x59a5...0365");
            // For and ValueExpression both point at _form.Search so the input is tied to that
            // field of the form.
            formBuilder.AddComponentParameter(10, "For", (Expression<Func<string>>)(() => _form.Search));
            formBuilder.AddComponentParameter(11, "ButtonText", "Add");
            formBuilder.AddComponentParameter(12, "ButtonOnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnAdd));
            formBuilder.AddComponentParameter(13, "Value", _form.Search);
            // Writes typed text straight into the form model; no re-validation or add happens
            // until the button is clicked.
            formBuilder.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { _form.Search = value; }));
            formBuilder.AddComponentParameter(15, "ValueExpression", (Expression<Func<string>>)(() => _form.Search));
            formBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "flex flex-wrap gap-2.5");

        foreach (var address in SelectedAddresses)
        {
            builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Badge.Badge>(18);
            builder.AddComponentParameter(19, "Size", (Size?)Size.Medium);
            builder.AddComponentParameter(20, "DisplayType", (DisplayType?)DisplayType.Secondary);
            builder.AddComponentParameter(21, "BorderRadius", (BorderRadius?)BorderRadius.Full);
            builder.AddComponentParameter(22, "Class", "py-0.5");
            builder.AddAttribute(23, "ChildContent", (RenderFragment)(badgeBuilder =>
            {
                badgeBuilder.OpenElement(24, "div");
                badgeBuilder.AddAttribute(25, "class", "flex items-center text-base font-semibold");

                badgeBuilder.OpenElement(26, "span");
                badgeBuilder.AddContent(27, ShortenedAddress(address));
                badgeBuilder.CloseElement();

                badgeBuilder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Buttons.IconButton>(28);
                badgeBuilder.AddComponentParameter(29, "Size", (Size?)Size.Medium);
                badgeBuilder.AddComponentParameter(30, "Icon", IconType.XMark);
                badgeBuilder.AddComponentParameter(31, "DisableBackground", true);
                badgeBuilder.AddComponentParameter(32, "DisplayType", (DisplayType?)DisplayType.Secondary);
                // The lambda captures this iteration's address, so each badge's button removes
                // only its own address.
                badgeBuilder.AddComponentParameter(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnDelete(address)));
                badgeBuilder.CloseComponent();

                badgeBuilder.CloseElement();
            }));
            // Keys the badge by full address so that, after a removal, Blazor matches the
            // remaining badges by address rather than by position.
            builder.SetKey(address);
            builder.CloseComponent();
        }

        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Edited in place by the input callback; its lifetime matches the component's.
    /// </summary>
    public class FormModel
    {
        public string Search { get; set; } = string.Empty;
    }
}
